/*
 * Converts a free-text item into an item-text property element with title, enabled flag, page
 * section and text. The page section uses the same display-name:key list as slideshows, and the
 * text is rewritten by the SDF converter given at construction.
 */
using System;
using System.Xml;
using CalnoVia.Xml;
using CalnoVia.Text;
using CalnoVia.Properties;
using CalnoVia.Utility;
namespace GedSite.SDF {
	internal sealed class ItemText: IUserItemConverter {
		public ItemText(SdfConverter sdfConverter) {
			_sdfConverter = sdfConverter;
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement) {

			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			string title = XmlExtensions.GetChildValue(ssElement, "title", "");
			String ssEnabled = ssElement.GetChildValue ("enabled", "");
			string pageSection = XmlExtensions.GetChildValue(ssElement, "ps", "");
			pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");

			string text = XmlExtensions.GetChildValue(ssElement, "text", "");
			// item.text receives the converted text, not the source text.
			text = _sdfConverter.ConvertText(text);

			return new PropertyElement(owner, "item-text",
				new PropertyElement(owner, "item.title", title),
				new PropertyElement(owner, "item.enabled", ssEnabled),
				new PropertyElement(owner, "item.page-section", pageSection),
				new PropertyElement(owner, "item.text", text)
			).Element;
		}

		private SdfConverter _sdfConverter;
	}
}
