/*
 * Adds stylesheet content to the page: a link tag when item.url is set and a style block when
 * item.text-only is set. Both are written into html, captured by the scraper created first, and
 * appended to the page's ExtraCss.
 */
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using System.Xml;

namespace GedSite
{
	public sealed class UserItemCss : UserItem
	{
		public UserItemCss(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base (oc, pc, element, id)
		{
		}

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			var idxBuilder = new StringBuilderScraper(html.StringBuilder);

			var url = _pc.File.GetValueString(_valueElement, "item.url");
			if (!string.IsNullOrEmpty(url))
				html.Tag("link", "", "rel=\"stylesheet\"", HtmlUtility.GetAttribute("href", url));

			var text = _pc.File.GetValueString(_valueElement, "item.text-only");
			if (!string.IsNullOrEmpty(text))
			{
				html.TagOpen("style");
				html.Append(text);
				html.TagClose();
			}

			page.ExtraCss += idxBuilder.Scrape();
		}
	}
}
