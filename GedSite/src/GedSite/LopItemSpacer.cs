/*
 * Emits an empty spacer column in a list-of-people table. A blank heading cell is built once at
 * Initialize. On the first row of each person, one empty data cell spans all that person's rows.
 * It accepts every person.
 */
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Utility;

namespace GedSite {
    /// <summary>
    /// The output of item produces a table-cell a spacer between alternating
    /// attributes.
    /// </summary>
    internal sealed class LopItemSpacer : ILopItem {

        /* ====================================================================== Fields */

        private const string kFormatDecimal = "d";

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        private int _firstColumn;
        private string _heading;

        /* ================================================================ Implement ILopItem */

        /// <inheritdoc/>
        public int ColCount {
            get { return 1; }
        }

        /// <inheritdoc/>
        public int RowCount {
            get { return 1; }
        }

        /// <inheritdoc/>
        public void Initialize(OutputContext outputContext, System.Xml.XmlElement item, int firstColumn) {
            _firstColumn = firstColumn;
            // Heading built once; firstColumn 3 gives a th with classes gs-lop-spacer and
            // gs-lop-c3.
            _heading = $" <th class=\"gs-lop-spacer gs-lop-c{firstColumn:d}\"></th>";
            log.Info("Sentence = <na>");
        }

        /// <inheritdoc/>
        public void AddHeadingCells(HtmlBuilder html) {
            html.Append(_heading);
        }

        /// <inheritdoc/>
        public bool HasHeadingCells() {
            // Reports no heading of its own, yet AddHeadingCells still writes the blank heading
            // cell when called.
            return false;
        }

        /// <inheritdoc/>
        public void AddDataCells(HtmlBuilder html, int currentRow, int rowCount) {
            // Writes one empty cell on row 0 only, with a rowspan when the person has several
            // rows.
            if(currentRow == 0) {
                string rowspan = string.Empty;
                if(rowCount > 1) {
                    rowspan = HtmlUtility.GetAttribute(" rowspan", rowCount.ToString(kFormatDecimal));
                }
                html.Append($"<td class=\"gs-lop-spacer gs-lop-c{_firstColumn:d}\"{rowspan}></td>");
            }
        }

        /// <inheritdoc/>
        public bool GetDataCells(Person person) {
            return true;
        }
    }
}
