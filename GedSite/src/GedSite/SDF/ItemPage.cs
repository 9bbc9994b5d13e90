/*
 * Builds an item-page element from a source user page: its title, enabled flag, filename taken
 * from the url child, mapped menu position, page-set section path and converted contents. Once the
 * element exists, SdfConverter.AddPageProperties adds the page-level properties to it.
 */
using System;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// Converts a user item in the SimpleFolio file to a GedSite item.
	/// </summary>
	internal sealed class ItemPage
    : IUserItemConverter
	{
    private SdfConverter _sdfConverter;

    public ItemPage(SdfConverter sdfConverter)
    {
      _sdfConverter = sdfConverter;
    }

    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      var ssTitle = ssElement.GetChildValue("title");

			var ssEnabled = ssElement.GetChildValue("enabled");
			var ssFilename = SdfConverter.GetFilename(ssElement, "url");
			var ssMenu = ssElement.GetChildValue("menu");
      // 'SubMenu' and 'None' both map to 'none', so the output cannot tell them apart.
      ssMenu = PropertyMaps.TransformEnum(
        ssMenu,
        "Top" + ":" + "top" + ":" +
        "Top, Bottom" + ":" + "top-bottom" + ":" +
        "MenuBar"  + ":" + "menubar" + ":" +
        "MenuBar, Bottom" + ":" + "menubar-bottom" + ":" +
        "SideBar" + ":" + "sidemenu" + ":" +
        "SideBar, Bottom" + ":" + "sidemenu-bottom" + ":" +
        "Bottom" + ":" + "bottom" + ":" +
        "SubMenu" + ":" + "none" + ":" +
        "None" + ":" + "none",
        "");

			var ssPageSet = ssElement.GetChildValue("page-set");

      // A page set not found in PagesetSectionsMap falls back to the 'pageset-userpage' section
      // path.
      if (!_sdfConverter.PropertyMaps.PagesetSectionsMap.TryGetValue(ssPageSet, out string gsPageSectionPath))
      {
        gsPageSectionPath = "pageset-userpage";
      }

			var ssContents = ssElement.GetChildValue("contents");
      // The contents pass through the shared text conversion before being stored as the main
      // content.
      ssContents = _sdfConverter.ConvertText(ssContents);

      var gsItem = new PropertyElement(gsDoc, "item-page", new PropertyElement[] {
        new PropertyElement(gsDoc, "item.title", ssTitle),
				new PropertyElement(gsDoc, "item.enabled", ssEnabled),
				new PropertyElement(gsDoc, "item.filename", ssFilename),
				new PropertyElement(gsDoc, "item.pageset", gsPageSectionPath),
				new PropertyElement(gsDoc, "item.menu", ssMenu),
				new PropertyElement(gsDoc, "item.main-content", ssContents),
			}).Element;

      // This runs on the finished element, with the fixed arguments false and an empty string for
      // every page converted here.
      _sdfConverter.AddPageProperties(gsItem, ssElement, ssEnabled, false, "");
      
			return gsItem;
    }
	}
}
