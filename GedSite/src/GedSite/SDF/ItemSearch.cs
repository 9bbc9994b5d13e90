/*
 * Converts a search item from the source settings into an item-search property element. Eight
 * child values are copied unchanged under new property keys, and each is read with an empty-string
 * default.
 */
using System;
using System.Xml;
using CalnoVia.Xml;
using CalnoVia.Properties;
namespace GedSite.SDF {
	internal sealed class ItemSearch: IUserItemConverter {
		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement) {

			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			String ssTitle = ssElement.GetChildValue ("title", "");
			String ssEnabled = ssElement.GetChildValue ("enabled", "");
			String ssMethod = ssElement.GetChildValue ("method", "");
			String ssShowMethod = ssElement.GetChildValue ("method-checkbox", "");
			String ssDiacriticsChk = ssElement.GetChildValue ("match-diacritics", "");
			String ssStyle = ssElement.GetChildValue ("max-pages", "");
			String ssItemsPerPage = ssElement.GetChildValue ("per-page", "");
			String ssHelpText = ssElement.GetChildValue ("help-text", "");

			// Source and target names differ, e.g. per-page becomes item-search.items-per-page and
			// method-checkbox becomes item-search.show-method.
			return new PropertyElement (owner, "item-search",
				new PropertyElement (owner, "item.title", ssTitle),
				new PropertyElement (owner, "item.enabled", ssEnabled),
				new PropertyElement (owner, "item-search.method", ssMethod),
				new PropertyElement (owner, "item-search.show-method", ssShowMethod),
				new PropertyElement (owner, "item-search.max-pages", ssStyle),
				new PropertyElement (owner, "item-search.items-per-page", ssItemsPerPage),
				new PropertyElement (owner, "item-search.match-diacritics", ssDiacriticsChk),
				new PropertyElement (owner, "item-search.help-text", ssHelpText)
			).Element;
		}
	}
}
