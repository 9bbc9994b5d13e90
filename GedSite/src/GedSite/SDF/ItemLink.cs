/*
 * Converts a link item, choosing a fixed or ordinary link type from the state attribute and
 * rewriting the URL before output. Some URL keywords are mapped to site paths, the master index
 * keyword makes the item ignored, and bare page names get an .htm extension. Menu, page section
 * and description are converted last and written beside the URL, and nothing is added to gsParent.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;
using CalnoVia.Text;
using System.IO;

namespace GedSite.SDF
{
    internal sealed class ItemLink : IUserItemConverter
    {
        private SdfConverter _sdfConverter;
        public ItemLink(SdfConverter sdfConverter)
        {
            _sdfConverter = sdfConverter;
        }

        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            var stateAttribute = ssElement.GetAttribute("st");
            // A state attribute of exactly Locked selects both the fixed type name and the fixed
            // URL key; any other value, including a missing attribute, gives the ordinary pair.
            string typeName = stateAttribute.Equals("Locked") ? "item-link-fixed" : "item-link";
            string urlName = stateAttribute.Equals("Locked") ? "item.url-fixed" : "item.url";
            string url = ssElement.GetChildValue("url", "");

            if (url.Equals("master_index"))
            {
                XmlElement ignore = owner.CreateElement("ignore");
                ignore.AppendChild(owner.CreateTextNode("GedSite does not create a master index"));
                return ignore;
            }

            // The mapped values already end in .htm, so the extension step below leaves them
            // alone; for example, surname_index becomes ../up/si1.htm.
            if (url.Equals("surname_index"))
            {
                url = "../up/si1.htm";
            }

            if (url.Equals("s1") || url.Equals("s1.htm"))
            {
                url = "../sp/s1.htm";
            }

            // GedSite 6 adds .htm when missing
            if (!url.StartsWith("https:") && !url.StartsWith("http:") && url.IndexOf('?') == -1 && url.IndexOf('#') == -1 && Path.GetExtension(url).IsNullOrEmpty())
            {
                // Reached only for a relative URL with no query, fragment or extension: about
                // becomes about.htm, while page.html, x?id=1 and any URL starting with http: or
                // https: are kept as they are.
                url = url + ".htm";
            }
            
            
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            string menu = ssElement.GetChildValue("menu", "");
            // Both the SubMenu and None labels map to the same none key.
            menu = PropertyMaps.TransformEnum(menu, "Top:top:Top, Bottom:top-bottom:MenuBar:menubar:MenuBar, Bottom:menubar-bottom:SideBar:sidemenu:SideBar, Bottom:sidemenu-bottom:Bottom:bottom:SubMenu:none:None:none", "");
            string pageSection = ssElement.GetChildValue("ps", "");
            pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
            string description = _sdfConverter.ConvertText(ssElement.GetChildValue("description", ""));
            
            return new PropertyElement(owner, typeName,
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, urlName, url),
                    new PropertyElement(owner, "item.menu", menu),
                    new PropertyElement(owner, "item.page-section", pageSection),
                    new PropertyElement(owner, "item.description", description)
                    ).Element;
        }
    }
}
