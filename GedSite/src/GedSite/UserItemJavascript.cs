/*
 * Adds user JavaScript to a page as a script tag pointing at a configured URL, as inline script
 * text, or both. A scraper is created before anything is appended. Its result goes to the page's
 * head scripts when script-location is exactly head, and to the page's other extra scripts
 * otherwise.
 */
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;

namespace GedSite
{
    public sealed class UserItemJavascript : UserItem
    {
        #region Constructors

        public UserItemJavascript(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        #endregion

        #region Methods

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            StringBuilderScraper scraper = new StringBuilderScraper(html.StringBuilder);

			// If providing a url, add a script tag with the src attribute to embed the
			// javascript code.  
			string url = _pc.File.GetValueString(_valueElement, "item.url");
			if (string.IsNullOrEmpty(url) == false)
			{
				html.Tag(HtmlTag.Script, string.Empty, HtmlUtility.GetAttribute(HtmlAttribute.Src, url));
			}

			// Handle any text-only javascript

			string text = _pc.File.GetValueString(_valueElement, "item.text-only");
			if (string.IsNullOrEmpty(text) == false)
			{
                html.TagOpen(HtmlTag.Script);
			    html.Append(text);
			    html.TagClose();
			}

			string scriptLocation = _pc.File.GetValueString(_valueElement, "item.script-location");
			if (scriptLocation == "head")
			{
				page.ExtraHeadJavascript += scraper.Scrape();
			}
			else
			{
				page.ExtraJavaScript += scraper.Scrape();
			}
        }

        #endregion
    }
}
