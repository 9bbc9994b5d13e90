/*
 * Emits one list entry that links to a person's page. The href is resolved relative to the current
 * person page, and the anchor, or the bare title when there is no href, is written into the
 * builder. That text is then taken back out and passed with the description to the builder's list
 * builder. Optionally a reference link for the person is added to the page.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using System.Xml;

namespace GedSite
{
    public sealed class UserItemPersonLink : UserItem
    {
        public UserItemPersonLink(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
            // Marked as a list item so the containing page wraps runs of person links in one list.
            ListItem = true;
        }

        /// <summary>
        /// Collect the HTML content from the page item. A link is created.
        /// </summary>
        public override void EmitContent(Page page, HtmlBuilder html)
        {
            int id = _pc.File.GetValueInt(_valueElement, "item.id", false);
            string href = _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, id);
            // Created before anything is written; the text scraped at the end becomes the list
            // entry's content.
            StringBuilderScraper scraper = new(html.StringBuilder);
            if (href.IsNullOrEmpty() == false)
            {
                html.TagOpen("a", HtmlUtility.GetHRefAttribute(href));
            }

            html.Append(GetTitle());

            if (href.IsNullOrEmpty() == false)
            {

                html.TagClose();
            }

            string content = scraper.Scrape();
            string description = _pc.File.GetValueString(_valueElement, "item.description");
            html.ListBuilder.Add(content, description);

            // With add-reference set, the output context also records a reference to this person
            // for the page.
            if (_pc.File.GetValueBoolean(_valueElement, "item.add-reference", false))
            {
                _oc.AddPersonReferenceLink(page, id);
            }
        }

        public override string GetUrl()
        {
            int id = _pc.File.GetValueInt(_valueElement, "item.id", false);
            // A null output context, or a null href, gives an empty string.
            return _oc?.PersonLink.GetHRef(_oc.CurrentPersonPage, id) ?? string.Empty;
        }
    }
}
