/*
 * Converts a link-to-person item into a property element. The person id is read from the url
 * child, and the menu and page-section labels are mapped with the same maps as the general link
 * converter. The description is passed through SdfConverter.ConvertText, and since nothing is
 * added to a page or parent, the built element is the whole result.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;
using CalnoVia.Text;

namespace GedSite.SDF
{

    internal sealed class ItemLinkPerson : IUserItemConverter
    {
        /// <summary>
        /// Used only to convert the description text.
        /// </summary>
        private SdfConverter _sdfConverter;

        public ItemLinkPerson(SdfConverter sdfConverter)
        {
            _sdfConverter = sdfConverter;
        }

        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            // The source keeps the person id in its url child; it is written under item.id without
            // any of the URL rewriting that the general link converter does.
            string personId = ssElement.GetChildValue("url", "");
            string menu = ssElement.GetChildValue("menu", "");
            menu = PropertyMaps.TransformEnum(menu, "Top:top:Top, Bottom:top-bottom:MenuBar:menubar:MenuBar, Bottom:menubar-bottom:SideBar:sidemenu:SideBar, Bottom:sidemenu-bottom:Bottom:bottom:SubMenu:none:None:none", "");
            string pageSection = ssElement.GetChildValue("ps", "");
            pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
            string description = _sdfConverter.ConvertText(ssElement.GetChildValue("description", ""));
            
            var item = new PropertyElement(owner, "item-link-person",
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.id", personId),
                    new PropertyElement(owner, "item.menu", menu),
                    new PropertyElement(owner, "item.page-section", pageSection),
                    new PropertyElement(owner, "item.description", description)
                    ).Element;
            
            return item;
        }
    }
}
