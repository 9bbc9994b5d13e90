/*
 * Converts a map item and its nested map sub-items into a property element. Most settings are read
 * as child values and lower-cased, and the map center is split from a single coordinate string.
 * The item-map-items container is placed inside the map item before it is filled.
 * SdfConverter.ConvertItems then converts the source sub-items into that container.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF
{
    internal sealed class ItemMap : IUserItemConverter
    {
        /// <summary>
        /// Used to convert nested map-item sub-items into the container element.
        /// </summary>
        private readonly SdfConverter _sdfConverter;
        public ItemMap(SdfConverter sdfConverter)
        {
            _sdfConverter = sdfConverter;
        }

        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            string useTitle = ssElement.GetChildValue("show-title", "");
            string caption = ssElement.GetChildValue("caption", "");
            
            string width = ssElement.GetChildValue("width", "");
            string height = ssElement.GetChildValue("height", "");

            // Alignment, clear, provider, style, zoom and list position are lower-cased before
            // output, so a source value of Left is written as left.
            string align = ssElement.GetChildValue("map-class", "").ToLower();
            string clear = ssElement.GetChildValue("clear", "").ToLower();

            string mapProvider = ssElement.GetChildValue("map-service", "").ToLower();
            string mapStyle = ssElement.GetChildValue("map-style", "").ToLower();
            string mapZoom = ssElement.GetChildValue("zoom", "").ToLower();
            string listPosition = ssElement.GetChildValue("list-position", "").ToLower();
            // The coordinate text is split at its comma into center latitude and longitude; when
            // point/coord is absent, the literal default string is split instead.
            var (centerLat, centerLon, setCount) = ssElement.GetChildValue("point/coord", "37.160317,-95.625").SplitAt(',');
            
            string mapScript = ssElement.GetChildValue("map-script", "");
            // Kept as a reference so that it can still be filled after it has been placed inside
            // the map item below.
            var subItems = new PropertyElement(owner, "item-map-items");
            var mapItem = new PropertyElement(owner, "item-map",
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.show-title", useTitle),
                    new PropertyElement(owner, "item.caption", caption),
                    
                    new PropertyElement(owner, "item-map-main.width", width),
                    new PropertyElement(owner, "item-map-main.height", height),
                    
                    new PropertyElement(owner, "item.align-inline", align),
                    new PropertyElement(owner, "item.clear", clear),
                    
                    new PropertyElement(owner, "item-map-map.map-service", mapProvider),
                    new PropertyElement(owner, "item-map-map.map-type", mapStyle),
                    new PropertyElement(owner, "item-map-map.map-zoom", mapZoom),
                    new PropertyElement(owner, "item-map-map.item-list", listPosition),
                    new PropertyElement(owner, "item-map-map.center-latitude", centerLat),
                    new PropertyElement(owner, "item-map-map.center-longitude", centerLon),
                    new PropertyElement(owner, "item-map-map.map-script", mapScript),
                    subItems
                    ).Element;
            
            XmlNodeList subItemList = ssElement.GetNodeList("subitems/map-item");
            // Sub-items are converted only when at least one exists; otherwise item-map-items
            // stays empty in the output.
            if (subItemList.Count > 0)
            {
                _sdfConverter.ConvertItems(pc, subItems.Element, subItemList);
            }
            
            return mapItem;
        }
    }
}
