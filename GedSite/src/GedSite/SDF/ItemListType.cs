/*
 * Converts a list-type item, which takes its list kind from the item's title rather than from a
 * separate property.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;
using System;

namespace GedSite.SDF
{
    internal sealed class ItemListType : IUserItemConverter
    {
        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            string pageSection = ssElement.GetChildValue("ps", "");
            pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
            // The title itself picks the list kind: Ordered List gives ol, Definition List gives
            // dl and Unordered List gives ul, with an empty string passed as the third argument.
            string listType = PropertyMaps.TransformEnum(title, "Definition List:dl:Ordered List:ol:Unordered List:ul", "");
            // The source style value is carried over as the CSS class.
            string cssClass = ssElement.GetChildValue("style", "");
            
            return new PropertyElement(owner, "item-list-type",
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.page-section", pageSection),
                    new PropertyElement(owner, "item.list-type", listType),
                    new PropertyElement(owner, "item.css-class", cssClass)
                    ).Element;
        }
    }
}
