/*
 * Writes a heading followed by a bulleted table of contents of the heading items that share this
 * item's parent element, optionally wrapped in a div that sets a CSS clear. Each entry's link
 * comes from the output context's anchor manager, and an entry whose anchor has no href is written
 * as an anchor without href.
 */
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite
{
    public sealed class UserItemPageToC : UserItem
    {
        public UserItemPageToC(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            string clear = _pc.File.GetValueString(_valueElement, "item.clear");

            // Any value other than exactly "none" opens the wrapper: "both" gives
            // style="clear:both". The same test closes it at the end, so the open and close stay
            // paired.
            if (clear.Equals("none") == false)
            {
                html.TagOpenStart("div").AttributeStart("style", "clear:").Append(clear).AttributeEnd().TagOpenEnd();
            }

            string headingLevel = _pc.File.GetValueString(_valueElement, "item.heading-level");
            string title = _pc.File.GetValueString(_valueElement, "item.title");
            // The heading-level value is used directly as the tag name, for example "h2".
            html.TagOpenStart(headingLevel);
            if (_oc.PropertiesContext.File.GetValueBoolean(_valueElement, "item.page-break", false))
            {
                html.AttributeClass("gs-page-break");
            }

            html.TagOpenEnd().Append(title).TagClose();
            AppendTableOfContents(html);
            if (clear.Equals("none") == false)
            {
                html.TagClose();
            }
        }

        void AppendTableOfContents(HtmlBuilder html)
        {
            // This selects every heading sibling under the same parent, whatever its page section.
            XmlNodeList elements = _valueElement.GetNodeList("../p[@k='item-heading']");
            if (elements.Count == 0)
            {
                // With no heading items, only the title heading is written and no list is started.
                return;
            }

            html.TagOpenStart("ul").AttributeClass("gs-toc").TagOpenEnd();
            foreach (XmlElement element in elements)
            {
                bool enabled = _pc.File.GetValueBoolean(element, "item.enabled", false);
                // Disabled headings and headings without an anchor name are skipped. If none
                // qualify, an empty ul is still written.
                if (enabled)
                {
                    string anchorName = _pc.File.GetValueString(element, "item.anchor-name");
                    if (anchorName.IsNullOrEmpty() == false)
                    {
                        // Add list item.
                        string level = _pc.File.GetValueString(element, "item.heading-level");
                        // The class includes the heading's level, for example "gs-toc-h3", so
                        // entries can be styled by depth.
                        html.TagOpenStart("li").AttributeStart("class", "gs-toc-").Append(level).AttributeEnd().TagOpenEnd();

                        string href = _oc.Anchors.GetHRef(anchorName);
                        string title = _pc.File.GetValueString(element, "item.title");
                        html.TagOpenStart("a");
                        if (href.IsNullOrEmpty() == false)
                        {
                            html.Attribute("href", href);
                        }

                        html.TagOpenEnd().Append(title).TagClose();

                        // Exit list item.
                        html.TagClose();
                    }
                }
            }

            html.TagClose();
        }
    }
}
