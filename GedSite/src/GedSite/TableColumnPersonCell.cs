using System.Xml;

namespace GedSite {

    /// <summary>
    /// A column in a list-of-people table personal-information table/item.
    /// </summary>
    internal sealed class TableColumnPersonCell : TableColumn {

        /// <summary>
        /// Constructor.
        /// <paramref name="columnElement"/> is the Properties
        /// element for the table column.
        /// </summary>
        public TableColumnPersonCell(OutputContext outputContext, XmlElement columnElement, string cssBaseClass) : base(outputContext, columnElement, cssBaseClass) {
        }

        /// <summary>
        /// Properties key for the predefined fields of a personal-information column.
        /// </summary>
        protected override string GetPredefinedValuesKey() {
            return "lop-pi.field";
        }

        /// <summary>
        /// Properties key for the raw value of a personal-information column.
        /// </summary>
        protected override string GetRawValueKey() {
            return "lop-pi.value";
        }
    }
}
