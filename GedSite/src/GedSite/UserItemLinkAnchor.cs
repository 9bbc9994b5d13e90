/*
 * Renders a list entry that links to a named anchor. EmitContent writes an a element whose href
 * comes from GetUrl and whose text is the item title. It takes that markup back with a scraper and
 * adds it, with the configured description, to the list builder.
 */
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;

namespace GedSite
{
    public sealed class UserItemLinkAnchor : UserItem
    {
        #region Constructors

        public UserItemLinkAnchor(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
            ListItem = true;
        }

        #endregion

        #region Methods

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            StringBuilderScraper scraper = new StringBuilderScraper(html.StringBuilder);
            html.TagOpenStart(HtmlTag.A).AttributeHRef(GetUrl()).TagOpenEnd().Append(GetTitle()).TagClose();
            string linkText = scraper.Scrape();
            string linkDescription = _pc.File.GetValueString(_valueElement, "item.description");
            html.ListBuilder.Add(linkText, linkDescription);
        }

        public override string GetUrl()
        {
            string anchorName = _pc.File.GetValueString(_valueElement, "item.anchor-name");
            // The href is whatever the Anchors lookup returns for the configured anchor name.
            return _oc.Anchors.GetHRef(anchorName);
        }

        #endregion
    }
}
