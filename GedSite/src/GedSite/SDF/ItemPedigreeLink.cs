/*
 * Builds an item-link-pedigree element for a dynamic pedigree link. The url child supplies the
 * person id, the description runs through the shared text conversion, and the menu and
 * page-section labels are mapped to keys. Generations and the enabled flag are copied as they are.
 * Nothing is added to gsParent; the element is only returned to the caller.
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
	internal sealed class ItemPedigreeLink
    : IUserItemConverter
	{
    private SdfConverter _sdfConverter;

    public ItemPedigreeLink(SdfConverter sdfConverter)
    {
      _sdfConverter = sdfConverter;
    }

    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      var ssTitle = ssElement.GetChildValue("title");
			var ssEnabled = ssElement.GetChildValue("enabled");
			// The url child is stored as item.id, not as a link address.
			var ssID = ssElement.GetChildValue("url");
			var ssGens = ssElement.GetChildValue("generations");
      var ssDescription = ssElement.GetChildValue("description");
      // Instance state is needed only for this text conversion.
      ssDescription = _sdfConverter.ConvertText(ssDescription);

      var ssMenu = ssElement.GetChildValue("menu");
      // These are the same menu label pairs as for user pages, with 'SubMenu' and 'None' both
      // becoming 'none'.
      ssMenu = PropertyMaps.TransformEnum(
        ssMenu,
        "Top" + ":" + "top" + ":" +
        "Top, Bottom" + ":" + "top-bottom" + ":" +
        "MenuBar" + ":" + "menubar" + ":" +
        "MenuBar, Bottom" + ":" + "menubar-bottom" + ":" +
        "SideBar" + ":" + "sidemenu" + ":" +
        "SideBar, Bottom" + ":" + "sidemenu-bottom" + ":" +
        "Bottom" + ":" + "bottom" + ":" +
        "SubMenu" + ":" + "none" + ":" +
        "None" + ":" + "none",
        "");

      var ssPS = ssElement.GetChildValue("ps");
      // The page section is mapped with TransformEnumIndex and no fallback argument, unlike the
      // menu mapping above.
      ssPS = PropertyMaps.TransformEnumIndex(
        ssPS,
        "Content" + ":" + "content" + ":" +
        "Sidebar" + ":" + "sidebar" + ":" +
        "Extra" + ":" + "extra" + ":" +
        "Header" + ":" + "header" + ":" +
        "Footer" + ":" + "footer");

      var gsItem = new PropertyElement(gsDoc, "item-link-pedigree", new PropertyElement[] {
        new PropertyElement(gsDoc, "item.title", ssTitle),
				new PropertyElement(gsDoc, "item.enabled", ssEnabled),
				new PropertyElement(gsDoc, "item.id", ssID),
				new PropertyElement(gsDoc, "item.dyn-ped-generations", ssGens),
				new PropertyElement(gsDoc, "item.description", ssDescription),
				new PropertyElement(gsDoc, "item.menu", ssMenu),
				new PropertyElement(gsDoc, "item.page-section", ssPS),
			}).Element;

      return gsItem;
    }
	}
}
