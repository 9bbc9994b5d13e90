/*
 * Renders a person's event tags in a list-of-people table as one row per tag, with one cell per
 * enabled column. Initialize must run first: it reads the enabled columns from the item's XML,
 * builds the heading cells once, and loads the person and event filters and the minimum and
 * maximum tag counts. For each person, GetDataCells gathers the matching event tags into a shared
 * list and reports whether their number is in range. AddDataCells is then called once per table
 * row and reads that same list, so both calls must be made for the same person and in that order.
 * RowCount tells the table how many rows this item needs.
 */
using System.Collections.Generic;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

namespace GedSite {

    /// <summary>
    /// An Item for list of people.
    /// One or more tages per person, similar to table-person-events.
    /// </summary>
    internal sealed class LopItemEventCells : ILopItem {

        /* ========================================================================== Fields */

        private const string kFormatDecimal = "d";

        /// <summary>
        /// Enabled columns from the item's XML, in document order. ColCount is their number.
        /// </summary>
        private List<TableColumn> _tableColumns;
        /// <summary>
        /// Heading cells' HTML, built once at Initialize because it does not depend on the person.
        /// </summary>
        private string _headings;
        private OutputContext _oc;
        private TermAndOr _personFilter;
        private TermAndOr _eventFilter;
        /// <summary>
        /// Inclusive bounds on how many matching event tags a person must have for GetDataCells to
        /// accept them.
        /// </summary>
        private int _minTags;
        private int _maxTags;
        /// <summary>
        /// Event tags for the current person. Each GetDataCells call refills it, and AddDataCells
        /// reads it; RowCount is its count.
        /// </summary>
        private List<TagEvent> _tags;
        private PropertiesContext _pc;
        /// <summary>
        /// Position of this item's first column in the whole table, used to number the classes of
        /// empty cells.
        /// </summary>
        private int _firstColumn;
        private Person _person;
        private StartOfSentence _startOfSentence;
        /// <summary>
        /// Reused buffer for each formatted cell, cleared before every sentence.
        /// </summary>
        private StringBuilder _sb;
        private SentenceItems _sentenceItems;

        /* ====================================================== ILopItem public methods */

        /// <inheritdoc/>
        public int ColCount {
            get { return _tableColumns.Count; }
        }

        /// <inheritdoc/>
        public int RowCount {
            get { return _tags.Count; }
        }

        /// <inheritdoc/>
        public void Initialize(OutputContext outputContext, System.Xml.XmlElement itemElement, int firstColumn) {
            _oc = outputContext;
            _pc = outputContext.PropertiesContext;
            _firstColumn = firstColumn;
            _startOfSentence = new StartOfSentence(false);
            _sb = new StringBuilder();
            _tags = new List<TagEvent>(64);
            // Columns must be read before the headings, which are built from them.
            InitializeColumns(itemElement);
            InitializeHeadings();
            InitializeFilters(itemElement);
        }

        private void InitializeFilters(System.Xml.XmlElement itemElement) {
            _minTags = _pc.File.GetValueInt(itemElement, "item.tag-filter-min-tags");
            _maxTags = _pc.File.GetValueInt(itemElement, "item.tag-filter-max-tags");
            _personFilter = GetFilter(itemElement, "criteria-tree");
            _eventFilter = GetFilter(itemElement, "criteria-tree-events");
        }

        /// <summary>
        /// When the item has no element with the given key, the term is built without XML criteria.
        /// In both cases it is an And term.
        /// </summary>
        private TermAndOr GetFilter(System.Xml.XmlElement itemElement, string key) {
            System.Xml.XmlElement pFilter = itemElement.SelectSingleElement("p[@k='" + key + "']");
            if(pFilter == null) {
                return new(true) { IsAnd = true };
            } else {
                return new(_pc, pFilter, true) { IsAnd = true };
            }
        }

        /// <inheritdoc/>
        public void AddDataCells(HtmlBuilder html, int currentRow, int rowCount) {
            // With zero or one tag, everything is written on row 0 as cells spanning all rowCount
            // rows, and later rows add nothing. With more tags, each row gets its own tag and rows
            // past the last tag get empty cells. For example, 3 tags in a 5-row person put tags on
            // rows 0-2 and empty cells on rows 3 and 4.
            if(_tags.Count <= 1) {
                if(currentRow == 0) {
                    if(_tags.Count == 1) {
                        AddDataCells(html, _tags[0], rowCount);
                    } else {
                        AddEmptyCells(html, rowCount);
                    }
                }
            } else {
                if(currentRow < _tags.Count) {
                    AddDataCells(html, _tags[currentRow], 1);
                } else {
                    AddEmptyCells(html, 1);
                }
            }
        }

        private void AddDataCells(HtmlBuilder html, TagEvent tagEvent, int rowCount) {
            // Sets the current tag in the shared variable context so the column sentences below
            // are formatted against this event.
            _oc.SentenceDispatcher.VariableContext.Tag = tagEvent;
            for(int i = 0; i < _tableColumns.Count; ++i) {
                TableColumn tc = _tableColumns[i];
                List<IEmitter> sentence = tc.Items;
                // A column without its own sentence falls back to the shared sentence items chosen
                // for the person, the event and the person's participant role in it.
                if(sentence == null) {
                    Participant p = tagEvent.Participants.Get(_person);
                    sentence = _sentenceItems.GetItems(_person, tagEvent, p);
                }
                html.TagOpenStart("td").AttributeClass(tc.Class);
                if(rowCount > 1) {
                    html.Attribute("rowspan", rowCount.ToString());
                }
                html.TagOpenEnd();
                _sb.Clear();
                _oc.FormatSentence(sentence, _sb);
                // Empty output leaves the cell empty and skips capitalization. Otherwise the start
                // of the text is adjusted using the column's capitalization setting.
                if(_sb.Length > 0) {
                    _startOfSentence.CapitalizeFirstLetter = tc.CapitalizeFirstLetter;
                    _startOfSentence.AdjustSentenceStart(_sb);
                    html.Append(_sb);
                }
                html.TagClose();
            }
        }

        private void AddEmptyCells(HtmlBuilder html, int rowCount) {
            // Empty cells still carry the rowspan so the table keeps its shape. Their classes are
            // numbered from _firstColumn; first column 4 with two columns gives gs-lop-c4 and
            // gs-lop-c5.
            string a = rowCount > 1 ? HtmlUtility.GetAttribute("rowspan", rowCount.ToString()) : "";
            int col = _firstColumn;
            for(int i = 0; i < _tableColumns.Count; ++i) {
                html.Append($"<td {a}class=\"gs-lop-c{col:d}\"></td>");
                ++col;
            }
        }

        /// <summary>
        /// Keeps the event tags that the output's person filter shows and that pass the event
        /// filter, but only when the person passes the person filter. A person who fails it has no
        /// tags, so is accepted only if the minimum is zero or less. For example, min 1 and max 3
        /// rejects a person with 0 or 4 matching events.
        /// </summary>
        public bool GetDataCells(Person person) {
            _person = person;
            _tags.Clear();
            if(_personFilter.Evaluate(person)) {
                for(int i = 0; i < person.Tags.Count; ++i) {
                    TagEvent tagEvent = person.Tags[i] as TagEvent;
                    if(tagEvent != null) {
                        Participant participant = tagEvent.Participants.Get(person);
                        if(_oc.PersonFilter.ShowTag(participant, tagEvent)) {
                            if(_eventFilter.Evaluate(person, tagEvent)) {
                                _tags.Add(tagEvent);
                            }
                        }
                    }
                }
            }
            return _tags.Count >= _minTags && _tags.Count <= _maxTags;
        }

        /// <inheritdoc/>
        public void AddHeadingCells(HtmlBuilder html) {
            html.Append(_headings);
        }

        /// <inheritdoc/>
        public bool HasHeadingCells() {
            // True as soon as any column has a non-empty heading.
            foreach(TableColumn tc in _tableColumns) {
                if(!string.IsNullOrEmpty(tc.Heading)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only columns whose item.enabled value is true are kept.
        /// </summary>
        private void InitializeColumns(System.Xml.XmlElement itemElement) {
            _tableColumns = new List<TableColumn>();
            System.Xml.XmlNodeList nodes = itemElement.GetNodeList(
                "p[@k='pe-item-tag-set-columns']/p[@k='pe-item-tag-set-column']"
                );
            foreach(System.Xml.XmlElement columnElement in nodes) {
                if(_pc.File.GetValueBoolean(columnElement, "item.enabled")) {
                    TableColumn tableColumn = new(_oc, columnElement, "gs-lop");
                    _tableColumns.Add(tableColumn);
                }
            }
            // Cached for the fallback sentences used in AddDataCells.
            _sentenceItems = _oc.SentenceItems;
        }

        private void InitializeHeadings() {
            HtmlBuilder html = new HtmlBuilder();
            int col = _firstColumn;
            foreach(TableColumn tc in _tableColumns) {
                html.TagOpenStart("th").AttributeClass(tc.Class).TagOpenEnd();
                html.Append(tc.Heading);
                html.TagClose();
                ++col;
            }
            _headings = html.ToString();
        }
    }
}
