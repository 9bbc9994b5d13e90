/*
 * Generates the JavaScript and script tags that embed one Google map in a generated page. OpenMap
 * writes the start of a per-map function that builds an ssGoogleMap from the parent's center,
 * zoom, map type and clustering choice. The function is left open so the caller can append item
 * code. CloseMap then adds the list and cluster calls, closes the function and invokes it, so it
 * must follow OpenMap in the same builder. InitializePage appends the Maps API script tag, and the
 * clusterer script when needed, to the page head.
 */
using System.IO;
using System.Linq;
using System.Text;
using CalnoVia.Utility;
using CalnoVia.Html;
using CalnoVia.Text;
namespace GedSite
{
    internal sealed class MapServiceGoogle : IMapService
    {
        private readonly string _api;
        private readonly System.Globalization.CultureInfo _siteCulture;
        private readonly string _htmlID;

        public MapServiceGoogle(OutputContext outputContext, string htmlID)
        {
            _api = outputContext.PropertiesContext.File.GetValueString("api-keys.google-maps");
            _siteCulture = outputContext.SiteCulture;
            _htmlID = htmlID;

            MapsApiVersion = "3";
        }

        public string MapsApiVersion { get; set; }

        public string ServiceCode => "google";

        public void OpenMap(UserItemMap parent, StringBuilder sb)
        {
            // The htmlID suffix keeps function names and element ids distinct when several maps
            // share a page; an htmlID of "3" yields addmap3() drawing into element 'map3'.
            sb.Append($"function addmap{_htmlID}() {{");
            sb.Append($"var map = new ssGoogleMap({{elementID:'map{_htmlID}'");
            var center = parent.GetCenter();
            sb.Append(",center:" + center.Format("{{y:{0},x:{1}}}"));
            sb.Append($",zoom:{parent.GetZoom()}");
            sb.Append($",mapType:'{parent.GetMapType().Capitalize()}'");
            if (parent.UseMarkerClusters)
            {
                sb.Append($", useClusterer: true");
            }
            // Closes only the options object and constructor call; the function body stays open
            // until CloseMap.
            sb.Append($"}});");
        }

        public void CloseMap(UserItemMap parent, StringBuilder sb)
        {
            if (parent.HasItemList)
            {
                sb.Append($"map.mapItems.refreshList('#list{_htmlID}');");
            }
            if (parent.UseMarkerClusters)
            {
                sb.Append($"map.addClusters();");
            }
            // The function is closed and then called at once, so the map is built where this
            // script appears.
            sb.AppendLine("};");
            sb.Append($"addmap{_htmlID}();");
        }

        public void InitializePage(UserItemMap parent, Page page)
        {
            page.ExtraHeadJavascript += GetHeadJavascript(parent);
        }

        public string GetHeadJavascript(UserItemMap parent)
        {
            var sb = new StringBuilder();
            // Prefix puts the key parameter in front of the configured key.
            string apiKey = _api.Prefix("&amp;key=");

            // Ampersands are written as &amp; because the URL sits inside an HTML attribute.
            sb.Append(HtmlUtility.GetScriptTag($"https://maps.googleapis.com/maps/api/js?v={MapsApiVersion}&amp;language={_siteCulture.IetfLanguageTag}{apiKey}", ""));
            if (parent.UseMarkerClusters)
            {
                sb.Append(HtmlUtility.GetScriptTag("../js/markerclusterer.min.js", ""));
            }
            return sb.ToString();
        }

        public void InitializeSite(UserItemMap parent, OutputContext outputContext)
        {
        }
    }
}
