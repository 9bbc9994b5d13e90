/*
 * Outputs one list-of-people cell per person, spanning all the rows the table gives that person.
 * Initialize builds the column with the person-cell field keys and reads the person filter.
 * GetDataCells only records the person and always accepts, so the filter is applied later, while
 * the cell is rendered.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

namespace GedSite {

    /// <summary>
    /// An ListOfPeopleItem that outputs one cell spanning every row.
    /// </summary>
    internal sealed class LopItemPersonCell : ILopItem {

        /* ========================================================================================= Fields */

        private Person _person;
        private TermAndOr _personFilter;
        private StartOfSentence _startOfSentence;
        private TableColumn _tableColumn;
        /// <summary>
        /// Class cached at Initialize for both the heading and the data cells.
        /// </summary>
        private string _tableColumnClass;
        private OutputContext _outputContext;
        private StringBuilder _sb;

        /* ======================================================== ILopItem inplementation */

        public void Initialize(OutputContext outputContext, XmlElement item, int firstColumn) {
            _outputContext = outputContext;
            // Built as a person-cell column, so its field and value are read from the
            // person-information keys.
            _tableColumn = new TableColumnPersonCell(outputContext, item, "gs-lop");
            _tableColumnClass = _tableColumn.Class;
            _personFilter = GetFilter(_outputContext.PropertiesContext, item, "criteria-tree");
            // Capitalization comes from the column and stays fixed for every cell.
            _startOfSentence = new StartOfSentence(false) { CapitalizeFirstLetter = _tableColumn.CapitalizeFirstLetter };
            _sb = new StringBuilder();
        }

        private static TermAndOr GetFilter(PropertiesContext pc, XmlElement itemElement, string key) {
            System.Xml.XmlElement pFilter = itemElement.SelectSingleElement("p[@k='" + key + "']");
            if(pFilter == null) {
                return new(true) { IsAnd = true };
            } else {
                return new(pc, pFilter, true) { IsAnd = true };
            }
        }

        /// <inheritdoc/>
        public int ColCount {
            get { return 1; }
        }

        /// <inheritdoc/>
        public int RowCount {
            get { return 1; }
        }

        /// <inheritdoc/>
        public void AddHeadingCells(HtmlBuilder html) {
            html.TagOpenStart("th").AttributeClass(_tableColumnClass).TagOpenEnd().Append(_tableColumn.Heading).TagClose();
        }

        /// <inheritdoc/>
        public bool HasHeadingCells() {
            return !string.IsNullOrEmpty(_tableColumn.Heading);
        }

        /// <inheritdoc/>
        /// <param name="html">The StringBuilder to which to output.</param>
        /// <param name="currentRow">The 0-based row.</param>
        /// <param name="rowCount">Total # of row</param>
        public void AddDataCells(HtmlBuilder html, int currentRow, int rowCount) {
            // Only row 0 writes; the single cell spans all rowCount rows of the person.
            if(currentRow == 0) {
                List<IEmitter> sentence = _tableColumn.Items;
                html.TagOpenStart("td").AttributeClass(_tableColumnClass);
                if(rowCount > 1) {
                    html.Attribute("rowspan", rowCount);
                }
                html.TagOpenEnd();
                // The cell is opened and closed whether or not the person passes the filter. A
                // filtered-out person therefore gets an empty cell, and the row keeps its column
                // count.
                if(_personFilter.Evaluate(_person)) {
                    _sb.Clear();
                    _outputContext.FormatSentence(sentence, _sb);
                    if(_sb.Length > 0) {
                        _startOfSentence.AdjustSentenceStart(_sb);
                        html.StringBuilder.Append(_sb);
                    }
                }
                html.TagClose();
            }
        }

        /// <inheritdoc/>
        public bool GetDataCells(Person person) {
            // Always accepts the person, because filtering happens in AddDataCells.
            _person = person;
            return true;
        }
    }
}
