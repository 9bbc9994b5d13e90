/*
 * Writes a map panel as a page item and appends the script that builds the map through a map
 * service chosen by name ("bing" or "google"). EmitContent reads the settings, creates an
 * EventsItem for each enabled child, writes the container HTML and then calls AdjustPage.
 * Initialize must run first because it sets _mapService and _listAlign, which WritePageHtml and
 * AdjustPage use. AdjustPage does one-time work per output context and per page, guarded by
 * property flags, then appends a script block for this map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using GedSite.Map;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite
{
    public sealed class UserItemMap : UserItem
    {
        public const string kMapEditorFolderName = "MapEditor";
        const string kMapImagesFolderName = "mi";
        /// <summary>
        /// Flag names stored as properties. kHasMapService with the service code appended marks
        /// per-service setup; on its own it marks that the shared map-view script has been added to
        /// a page.
        /// </summary>
        const string kHasMapFiles = "HasMapFiles";
        const string kHasMapService = "HasMapService";

        List<EventsItem> _eventItems;
        IMapService _mapService;
        string _listAlign;

        bool _useMarkerClusters;
        public bool UseMarkerClusters 
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => _useMarkerClusters;
            set => _useMarkerClusters = value; 
        }

        /// <summary>
        /// True only after Initialize has turned "left" or "right" into a float rule.
        /// </summary>
        public bool HasItemList { get => !string.IsNullOrEmpty(_listAlign); }

        public UserItemMap(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            :
            base(oc, pc, element, id)
        { }

        public GeoCoordinate GetCenter()
        {
            double latitude = GetCoordinate("item-map-map.center-latitude");
            double longitude = GetCoordinate("item-map-map.center-longitude");
            return new GeoCoordinate(latitude, longitude);
        }

        /// <summary>
        /// Returns whatever TryParseCoordinate writes to the out value; the success flag is not
        /// checked.
        /// </summary>
        double GetCoordinate(string propertyKey)
        {
            double coordinate;
            GeoCoordinate.TryParseCoordinate(_pc.File.GetValueString(_valueElement, propertyKey), out coordinate);
            return coordinate;
        }

        internal int GetZoom()
        {
            return _pc.File.GetValueInt(_valueElement, "item-map-map.map-zoom", false);
        }

        internal string GetMapType()
        {
            return _pc.File.GetValueString(_valueElement, "item-map-map.map-type");
        }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            Initialize();
            InitializeItems();
            WritePageHtml(html);
            AdjustPage(page, html);
        }

        void WritePageHtml(HtmlBuilder html)
        {
            int width = _pc.File.GetValueInt(_valueElement, "item-map-main.width", false);
            int height = _pc.File.GetValueInt(_valueElement, "item-map-main.height", false);
            // When the item list is shown, the panel grows by 190 px to hold the 180 px list, so a
            // 600 px map gives a 790 px panel.
            int panelWidth = width;
            if (!string.IsNullOrEmpty(_listAlign))
                panelWidth += 190;

            string userClass = _pc.File.GetValueString(_valueElement, "item.css-class");
            // The outer div carries HtmlID and a service-specific class "gs-map-oc-" plus
            // ServiceCode. It stays open until the final TagClose.
            html.TagOpen("div",
                HtmlUtility.GetIdAttribute(HtmlID),
                HtmlUtility.GetClassAttribute("gs-map-oc", GetAlignClass("gs-map-oc-", "item.align-inline"), GetClearClass("item.clear"), "gs-map-oc-" + _mapService.ServiceCode, "gs-clearfix", userClass),
                HtmlUtility.GetStyleAttribute(HtmlUtility.GetStyleParameter("width", panelWidth.ToString(), "px"))
                );
            // Title
            if (_pc.File.GetValueBoolean(_valueElement, "item.show-title", false))
                html
                    .TagOpenStart("div")
                    .AttributeClass("gs-map-title")
                    .TagOpenEnd()
                    .Append(GetTitle())
                    .TagClose();

            // Item list
            if (!string.IsNullOrEmpty(_listAlign))
                html.Tag("ul", string.Empty, HtmlUtility.GetIdAttribute("list" + HtmlID), HtmlUtility.GetClassAttribute("gs-map-item-list"), 
                    HtmlUtility.GetStyleAttribute(
                        HtmlUtility.GetStyleParameter("width", 180.ToString(), "px"),
                        HtmlUtility.GetStyleParameter("max-height", height.ToString(), "px"),
                        _listAlign
                        )
                    );

            // Map and map caption
            html.Tag("div", string.Empty, HtmlUtility.GetStyleAttribute(
                        HtmlUtility.GetStyleParameter("width", width.ToString(), "px"),
                        HtmlUtility.GetStyleParameter("height", height.ToString(), "px")
                        ),
                 HtmlUtility.GetIdAttribute("map" + HtmlID), HtmlUtility.GetClassAttribute("gs-map-map"));
            // The caption is written inside the outer div, after the map div.
            var caption = _pc.File.GetValueString(_valueElement, "item.caption");
            if (!string.IsNullOrEmpty(caption))
                html
                    .TagOpenStart("div")
                    .AttributeClass("gs-map-caption")
                    .TagOpenEnd()
                    .Append(caption)
                    .TagClose();

            html.TagClose();
        }
        
        /// <summary>
        /// Map images are copied once per output context, service site setup runs once per service
        /// code, and service page setup and map-view.min.js run once per page. Each check sets its
        /// flag so later maps skip it. The script query string carries the build stamp, so the URL
        /// changes with each build.
        /// </summary>
        void AdjustPage(Page page, HtmlBuilder html)
        {
            if (!_oc.GetPropertyBoolean(kHasMapFiles))
                CopyMapFiles();
            if (!_oc.GetPropertyBoolean(kHasMapService + _mapService.ServiceCode))
                _mapService.InitializeSite(this, _oc);
            if (!page.GetPropertyBoolean(kHasMapService + _mapService.ServiceCode))
            {
                page.SetProperty(kHasMapService + _mapService.ServiceCode, "1");
                _mapService.InitializePage(this, page);
            }
            if (!page.GetPropertyBoolean(kHasMapService))
            {
                page.SetProperty(kHasMapService, "1");
                page.ExtraJavaScript += HtmlUtility.GetScriptTag("../js/map-view.min.js?s=" + _oc.BuildStamp, "");
            }

            // The script order is the service's OpenMap, then the user's "map-script" text, then
            // every item's events, then CloseMap.
            var sb = new StringBuilder();
            sb.Append("<script>");
            _mapService.OpenMap(this, sb);
            sb.AppendLine(_pc.File.GetValueString(_valueElement, "item-map-map.map-script"));
            AddItems(sb);
            _mapService.CloseMap(this, sb);
            sb.Append("</script>");
            page.ExtraJavaScript += sb.ToString();
        }

        void AddItems(StringBuilder sb)
        {
            for (int i = 0; i < _eventItems.Count; i++)
                _eventItems[i].AddEvents(sb);
        }

        /// <summary>
        /// Falls back to the configured "item-map-map.map-service" when no name is given and
        /// returns a new service object on each call. An unknown name throws ArgumentException.
        /// </summary>
        public IMapService GetMapService(string serviceName = "")
        {
            if (string.IsNullOrEmpty(serviceName))
                serviceName = _pc.File.GetValueString(_valueElement, "item-map-map.map-service");
            switch (serviceName)
            {
                case "bing":
                    return new MapServiceBing(_oc);
                case "google":
                    return new MapServiceGoogle(_oc, HtmlID);
                default:
                    throw new ArgumentException($"Unrecognized map service '{serviceName}'");
            }
        }

        public void CopyMapFiles()
        {
            // Copies every file from the "mi" folder under the application's MapEditor directory
            // into an output "mi" folder, creating that folder first. It then sets the flag that
            // AdjustPage checks.
            var source = Path.Combine(ApplicationInformation.RtPath.BaseDirectory, kMapEditorFolderName, kMapImagesFolderName);
            Directory.CreateDirectory(_pc.Paths.OutputFolder(kMapImagesFolderName));
            var fc = new FileCopier(_oc.PropertiesContext);
            foreach (var file in Directory.EnumerateFiles(source))
                fc.Copy(file, kMapImagesFolderName, true);
            _oc.SetProperty(kHasMapFiles, "1");
        }

        void Initialize()
        {
            UseMarkerClusters = _pc.File.GetValueBoolean(_valueElement, "item-map-map.use-marker-clusters", false);
            _listAlign = _pc.File.GetValueString(_valueElement, "item-map-map.item-list");
            // Only "left" and "right" produce a float rule. Any other value, including empty,
            // clears _listAlign and so hides the item list.
            switch (_listAlign)
            {
                case "left":
                    _listAlign = "float:left;";
                    break;
                case "right":
                    _listAlign = "float:right;";
                    break;
                default:
                    _listAlign = string.Empty;
                    break;
            }
            _mapService = GetMapService();
        }

        /// <summary>
        /// Builds an EventsItem for each enabled child of "item-map-items", in document order;
        /// disabled children are skipped.
        /// </summary>
        void InitializeItems()
        {
            _eventItems = new List<EventsItem>();
            foreach (XmlElement element in _valueElement.GetNodeList("p[@k=\"item-map-items\"]/p"))
            {
                if (_pc.File.GetValueBoolean(element, "item.enabled", false))
                    _eventItems.Add(new EventsItem(_oc, element));
            }
        }
    }
}
