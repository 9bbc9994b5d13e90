/*
 * Writes the Bing Maps script for one map. OpenMap starts a function named after the map's HTML id
 * that creates the map, and the caller appends the map's own script. CloseMap then ends the
 * function and queues it on ss.bingMaps. The page head loads the map control with addBingMaps as
 * its callback.
 */
using GedSite.UserItems;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;
using System.Text;

namespace GedSite
{
    internal sealed class MapServiceBing : IMapService
    {
        public MapServiceBing(OutputContext outputContext)
        {
            this._api = outputContext.PropertiesContext.File.GetValueString("api-keys.bing-maps");
        }

        public string ServiceCode
        {
            get { return "bing"; }
        }

        public void OpenMap(UserItemMap parent, StringBuilder sb)
        {
            // The function body is left open here, so CloseMap must follow. Code written between
            // the two calls can use the local map variable.
            sb.Append($"function addmap{parent.HtmlID}() {{");
            sb.Append($"var map = new ssBingMap({{elementID:'map{parent.HtmlID}'");
            GeoCoordinate center = parent.GetCenter();
            sb.Append(",center:" + center.Format("{{y:{0},x:{1}}}"));
            sb.Append($",zoom:{parent.GetZoom()}");
            sb.Append($",mapType:'{parent.GetMapType().Capitalize()}'");
            if (parent.UseMarkerClusters)
            {
                sb.Append(", useClusterer: true");
            }
            // The key option is added only when an API key is stored in the site properties.
            if (!string.IsNullOrEmpty(this._api))
            {
                sb.Append($",key:'{_api}'");
            }
            sb.Append("});");
        }

        public void CloseMap(UserItemMap parent, StringBuilder sb)
        {
            // List refresh and clusters are added only when the item asks for them, matching the
            // useClusterer flag that OpenMap wrote.
            if (parent.HasItemList)
            {
                sb.Append($"map.mapItems.refreshList('#list{parent.HtmlID}');");
            }
            if (parent.UseMarkerClusters)
            {
                sb.Append("map.addClusters();");
            }
            sb.AppendLine("};");
            sb.Append($"ss.bingMaps.push(addmap{parent.HtmlID});");
        }

        public void InitializePage(UserItemMap parent, Page page)
        {
            page.ExtraHeadJavascript += this.GetHeadJavascript(parent);
        }

        public string GetHeadJavascript(UserItemMap parent)
        {
            return HtmlUtility.GetScriptTag("https://www.bing.com/api/maps/mapcontrol?callback=addBingMaps", "async defer");
        }

        public void InitializeSite(UserItemMap parent, OutputContext outputContext)
        {
        }

        private readonly string _api;
    }
}
