/*
 * Turns a table-row item into a text item whose text is one HTML tr element. The row's cells come
 * from the numbered children c1 to cN, where N is the value of the cells child. Each cell's
 * content is passed through the SDF converter's text conversion before it is wrapped in a cell
 * tag.
 */
using System;
using System.Xml;
using CalnoVia.Xml;
using CalnoVia.Properties;
namespace GedSite.SDF {
	internal sealed class ItemTableRow: IUserItemConverter {
		public ItemTableRow(SdfConverter sdfConverter) {
			_sdfConverter = sdfConverter;
		}

		public bool CreatesTableRow {
			get {
				return true;
			}
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement) {

			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			string title = ssElement.GetChildValue ("title", "");
			string enabled = ssElement.GetChildValue ("enabled", "");


			string rowType = ssElement.GetChildValue("row-type", "");
			// Only the exact value Data gives td cells; any other value, including empty, gives th
			// header cells.
			string cellType = rowType.Equals("Data") ? "td" : "th";


			string text = "<tr>";

			// If cells is missing or is not an integer, the text is just <tr></tr>; for cells = 3
			// the loop reads c1, c2 and c3.
			if (int.TryParse(ssElement.GetChildValue("cells", ""), out int cells)) {
				for (int c = 1; c < cells + 1; ++c) {
					string content = ssElement.GetChildValue("c" + c.ToString(), "");

					content = _sdfConverter.ConvertText(content);
					text += "<" + cellType + ">" + content + "</" + cellType + ">";
				}
			}
			text += "</tr>";


			return new PropertyElement (owner, "item-text",
				new PropertyElement(owner, "item.title", title),
				new PropertyElement(owner, "item.enabled", enabled),
				new PropertyElement (owner, "item.text", text)
			).Element;
		}

		private SdfConverter _sdfConverter;
	}
}
