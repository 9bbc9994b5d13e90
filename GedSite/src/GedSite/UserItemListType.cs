/*
 * Chooses which list element later page content is written into by setting the HtmlBuilder's
 * ListBuilder; it emits no markup itself. EmitContent reads the list type plus clear and user CSS
 * classes and passes them to the static SetListBuilder, which other code can also call with only a
 * list type.
 */
using System;
using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;

namespace GedSite 
{
    public sealed class UserItemListType : UserItem
    {
        public UserItemListType(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            :
            base(oc, pc, element, id)
        { }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            string listType = _pc.File.GetValueString(_valueElement, "item.list-type");
            string clearClass = GetClearClass("item.clear");
            string userClass = _pc.File.GetValueString(_valueElement, "item.css-class");
            SetListBuilder(html, listType, clearClass, userClass);
        }

        public static void SetListBuilder(HtmlBuilder html, string listType)
        {
            SetListBuilder(html, listType, string.Empty, string.Empty);
        }

        /// <summary>
        /// Keeps the current builder when it already uses the same list element and no extra
        /// classes are given, so a repeated "ul" changes nothing. "ol" reuses the gs-pg-ul/gs-pg-li
        /// classes, "dl" uses dt and dd items, and any other value throws ArgumentException.
        /// </summary>
        public static void SetListBuilder(HtmlBuilder html, string listType, string clearClass, string userClass)
        {
            if (html.ListBuilder != default && html.ListBuilder.ListElement == listType && 
               string.IsNullOrEmpty(clearClass) && string.IsNullOrEmpty(userClass)) return;
            switch (listType)
            {
                case "ul":
                    html.ListBuilder = new HtmlListBuilder(html, "ul", "li")
                    {
                        ListAttributes = HtmlUtility.GetClassAttribute("gs-pg-ul", clearClass, userClass),
                        ItemAttributes = HtmlUtility.GetClassAttribute("gs-pg-li")
                    }; 
                    break;
                case "ol":
                    html.ListBuilder = new HtmlListBuilder(html, "ol", "li")
                    {
                        ListAttributes = HtmlUtility.GetClassAttribute("gs-pg-ul", clearClass, userClass),
                        ItemAttributes = HtmlUtility.GetClassAttribute("gs-pg-li")
                    };
                    break;
                case "dl":
                    html.ListBuilder = new HtmlListBuilder(html, "dl", "dt", "dd")
                    {
                        ListAttributes = HtmlUtility.GetClassAttribute("gs-pg-dl", clearClass, userClass),
                        ItemAttributes = HtmlUtility.GetClassAttribute("gs-pg-dt"),
                        DescriptionAttributes = HtmlUtility.GetClassAttribute("gs-pg-dd")
                    };
                    break;
                case "div":
                    // "div" has no enclosing list element, so the clear and user classes go on
                    // each item div instead of on a list.
                    html.ListBuilder = new HtmlListBuilder(html, string.Empty, "div")
                    {
                        ItemAttributes = HtmlUtility.GetClassAttribute("gs-pg-li", clearClass, userClass)
                    };
                    break;
                default:
                    throw new ArgumentException("Invalid list-type value '" + listType + "'");
            }
        }
    }
}
