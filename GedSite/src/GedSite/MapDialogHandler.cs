/*
 * Adds a map editor to a properties dialog. When the dialog opens, it adds a menu whose two
 * entries open the same window, one in edit mode and one in preview mode. On each open, the
 * template files are copied into a shared temporary folder if they are not there yet. An HTML page
 * is then filled with the map's script, size and API key and shown in an embedded-browser form.
 * After an edit confirmed with OK, the form's center, type, zoom and script are written back into
 * the map's properties. The constructor fixes both folder paths and seeds a default center when
 * none is stored.
 */
using GedSite.UserItems;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Windows;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace GedSite
{
    public sealed class MapDialogHandler : IGroupDialogHandler
    {
        /// <summary>
        /// CreateHtmlDocument adds this to the map script URL as its key parameter.
        /// </summary>
        private const string kApiKey = "YOUR_GOOGLE_MAPS_API_KEY";
        private const string kTemporaryFolderName = "gsMapEditor";
        private const string kMapEditFileName = "map-edit.htm";
        private const string kMapViewFileName = "map-view.htm";

        /// <summary>
        /// Static, so every handler instance shares it. Once it is set, later opens skip copying
        /// the templates as long as the temporary folder still exists.
        /// </summary>
        private static bool temporaryFolderInitialized = false;

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public MapDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
        {
            _pc = propertiesContext;

            // Ensure default map center point
            string mapCenterLatitude = _pc.File.GetValueString(_pc.ParentElement, "item-map-map.center-latitude");
            // Only the latitude is checked. An empty value makes SetDefaultCenterPoint write
            // latitude, longitude and zoom together.
            if (string.IsNullOrEmpty(mapCenterLatitude))
            {
                SetDefaultCenterPoint();
            }

            // The temporary path is used by the form to locate files
            temporaryFolder = Path.Combine(Path.GetTempPath(), kTemporaryFolderName);
            log.Info("Map Editor path={0}", temporaryFolder);

            // The template folder holds the pre-created files
            templateFolder = Path.Combine(ApplicationInformation.RtPath.BaseDirectory, "MapEditor");

            // Set the Webview2 RegKey
            EmbeddedBrowserVersion.SetVersion(EmbeddedBrowserVersion.Version.AKA_Webview2, null);
        }

        public bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Picks a start center and zoom from the site language code. A code not in the switch,
        /// including null, keeps the first values with zoom 3.
        /// </summary>
        private void SetDefaultCenterPoint()
        {
            string languageCode = _pc.File.GetValueString("language.site-language");

            string lat = "37.160317";
            string lon = "-95.625";
            int zoom = 3;

            switch (languageCode)
            {
                case "nl-be":
                    lat = "50.6564259";
                    lon = "4.7076416";
                    zoom = 7;
                    break;
                case "nl-nl":
                    lat = "52.133488";
                    lon = "5.29541";
                    zoom = 7;
                    break;
                case "en-au":
                    lat = "-28.26084412";
                    lon = "133.7310791";
                    zoom = 4;
                    break;
                case "en-uk":
                    lat = "54.952386";
                    lon = "-4.394531";
                    zoom = 5;
                    break;
                case "fr-fr":
                    lat = "46.225453";
                    lon = "2.197266";
                    zoom = 5;
                    break;
                case "de-de":
                    lat = "51.179343";
                    lon = "10.458984";
                    zoom = 6;
                    break;
                case "nb-no":
                    lat = "64.129784";
                    lon = "18.369141";
                    zoom = 4;
                    break;
            }

            _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.center-latitude", lat);
            _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.center-longitude", lon);
            _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.map-zoom", zoom.ToString());
        }

        /// <summary>
        /// Builds a top-level menu with an edit entry and a view entry and adds it to the hosting
        /// editor form's menu bar. Both entries end in ShowMapDialog and differ only in the mode
        /// they set first.
        /// </summary>
        public void DialogOpen()
        {
            FormPropertyEditor parentForm = _pc.PropertiesControl.ParentForm as FormPropertyEditor;

            ToolStripMenuItem editMapItem = new ToolStripMenuItem();
            editMapItem.Name = "editMapItem";
            editMapItem.Text = _pc.GetName("ui.menu-map-editor-edit");
            editMapItem.Click += new System.EventHandler(DoMapEdit);

            ToolStripMenuItem viewMapItem = new ToolStripMenuItem();
            viewMapItem.Name = "viewMapItem";
            viewMapItem.Text = _pc.GetName("ui.menu-map-editor-view");
            viewMapItem.Click += new System.EventHandler(DoMapView);

            ToolStripMenuItem mapEditorMenuItem = new ToolStripMenuItem();
            mapEditorMenuItem.Name = "mapEditorMenuItem";
            mapEditorMenuItem.Text = _pc.GetName("ui.menu-map-editor");
            mapEditorMenuItem.DropDownItems.Add(editMapItem);
            mapEditorMenuItem.DropDownItems.Add(viewMapItem);

            parentForm.MenuManager.MenuBar.Items.Add(mapEditorMenuItem);
        }

        public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
        }

        public void DialogClose(bool saving)
        {
        }

        private void DoMapEdit(object sender, EventArgs e)
        {
            _mode = MapEditorMode.Edit;
            ShowMapDialog();
        }

        private void DoMapView(object sender, EventArgs e)
        {
            _mode = MapEditorMode.Preview;
            ShowMapDialog();
        }

        /// <summary>
        /// Rebuilds the map item from the current properties on every open, so each page shows the
        /// values stored at that moment.
        /// </summary>
        private async void ShowMapDialog()
        {
            LogBrowserInfo();

            OutputContext outputContext = new OutputContext(this._pc);
            _userItemMap = UserItemFactory.GetFactory().Create(outputContext, this._pc, this._pc.ParentElement) as UserItemMap;
            // Set before CreateHtmlDocument, which passes this item to the map service that writes
            // the script.
            _userItemMap.UseMarkerClusters = false;

            // The folder must exist before CreateHtmlDocument writes the page into it.
            CreateTemporaryFolder();
            CreateHtmlDocument(outputContext);

            log.Info("Opening map editor in {0} mode", _mode.ToString());
            FormMapEditor frm = new FormMapEditor();
            frm.Initialize(_pc, _mode, temporaryFolder);

            ResizeForm(frm);

            // ShowDialog blocks until the form closes, and its DialogResult then decides whether
            // an edit is saved. Preview mode never writes properties.
            frm.ShowDialog();

            if (_mode == MapEditorMode.Edit && frm.DialogResult == DialogResult.OK)
            {
                // The form's own save step is awaited before any property is touched. A false
                // result leaves the properties unchanged and shows a message.
                if (!await UpdateMapProperties(frm))
                {
                    Messenger.ShowMsg(frm, MessageBoxIcon.Question, "Unable to save map properties", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// A missing WebView2 runtime is logged instead of thrown, so opening continues.
        /// </summary>
        private static void LogBrowserInfo()
        {
            string build = null;

            try
            {
                build = Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString();
                log.Info($"WebView2 version is {build}");
            }
            catch (Microsoft.Web.WebView2.Core.WebView2RuntimeNotFoundException e)
            {
                log.Info($"Unable to determine WebView2 version; {e.Message}");
            }
        }

        /// <summary>
        /// Sizes the form to the stored map size plus fixed margins, capped to the screen. For
        /// example, a map of 800 by 600 on a 1920 by 1080 screen gives a form of 1010 by 720.
        /// </summary>
        private void ResizeForm(FormMapEditor frm)
        {
            Rectangle screenBounds = Screen.FromControl(frm).Bounds;

            int mapWidth = _pc.File.GetValueInt(_pc.ParentElement, "item-map-main.width");
            int mapHeight = _pc.File.GetValueInt(_pc.ParentElement, "item-map-main.height");

            frm.Width = Math.Min(mapWidth + 210, screenBounds.Width);
            frm.Height = Math.Min(mapHeight + 120, screenBounds.Height);
        }

        /// <summary>
        /// Reads the mode's template page from the installed template folder rather than from the
        /// temporary copy, so the placeholders are present on every open. It fills %%MAP-SCRIPT%%
        /// with the service's opening code, the stored map script and the closing code, and fills
        /// %%MAP-DIV%% with a sized map element. It then adds the key after the libraries parameter
        /// and writes the result into the temporary folder under the same name.
        /// </summary>
        private void CreateHtmlDocument(OutputContext outputContext)
        {
            string filename = (_mode == MapEditorMode.Edit) ? kMapEditFileName : kMapViewFileName;
            string documentText = File.ReadAllText(Path.Combine(templateFolder, filename));

            MapServiceGoogle service = new MapServiceGoogle(outputContext, string.Empty);

            if (_mode == MapEditorMode.Edit)
            {
                service.MapsApiVersion = "3.64";
            }

            StringBuilder sb = new StringBuilder();
            service.OpenMap(_userItemMap, sb);
            sb.AppendLine(_pc.File.GetValueString(_pc.ParentElement, "item-map-map.map-script"));
            service.CloseMap(_userItemMap, sb);

            documentText = documentText.Replace("%%MAP-SCRIPT%%", sb.ToString());
            documentText = documentText.Replace("%%MAP-DIV%%", GetMapDiv());
            // The ampersand is written HTML-escaped because the URL sits inside markup. The
            // replacement has an effect only when the template contains the text
            // libraries=drawing.
            documentText = documentText.Replace("libraries=drawing", $"libraries=drawing&amp;key={kApiKey}");

            File.WriteAllText(Path.Combine(temporaryFolder, filename), documentText);
        }

        /// <summary>
        /// Width and height come from the same properties that ResizeForm reads, so the map element
        /// and the form stay in step.
        /// </summary>
        private string GetMapDiv()
        {
            int mapWidth = _pc.File.GetValueInt(_pc.ParentElement, "item-map-main.width");
            int mapHeight = _pc.File.GetValueInt(_pc.ParentElement, "item-map-main.height");

            return $"<div id=\"map\" style=\"width:{mapWidth}px;height:{mapHeight}px;\"></div>";
        }

        /// <summary>
        /// Saves from the form first, and only on success writes center, type and zoom. These go
        /// through the open properties control when the dialog shows the item-map-map group, and
        /// straight to the file otherwise. The map script always goes straight to the file.
        /// Latitude and longitude use the invariant culture, so the decimal separator is a point in
        /// any locale.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> UpdateMapProperties(FormMapEditor frm)
        {
            bool success = await frm.SaveMapPropertiesAsync();

            if (success)
            {
                (double lat, double lon) = GetMapCenter(frm.MapCenter);

                if (_pc.DefinitionsGroupKey.Equals("item-map-map"))
                {
                    PropertiesControl control = _pc.PropertiesControl as PropertiesControl;
                    control.SetPropertyValue("item-map-map.center-latitude", lat.ToString(CultureInfo.InvariantCulture));
                    control.SetPropertyValue("item-map-map.center-longitude", lon.ToString(CultureInfo.InvariantCulture));
                    control.SetPropertyValue("item-map-map.map-type", frm.MapType);
                    control.SetPropertyValue("item-map-map.map-zoom", frm.MapZoom.ToString());
                }
                else
                {
                    _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.center-latitude", lat.ToString(CultureInfo.InvariantCulture));
                    _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.center-longitude", lon.ToString(CultureInfo.InvariantCulture));
                    _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.map-type", frm.MapType);
                    _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.map-zoom", frm.MapZoom.ToString());
                }

                _pc.File.SetPropertyValue(_pc.ParentElement, "item-map-map.map-script", frm.MapScript);
            }

            return success;
        }

        /// <summary>
        /// Splits the form's center text at the first comma, so "41.1375,-104.804" gives latitude
        /// 41.1375 and longitude -104.804.
        /// </summary>
        private static (double lat, double lon) GetMapCenter(string mapCenter)
        {
            // From FormMapEditor; ex. 41.1375,-104.804
            SplitOnceResult sor = mapCenter.SplitOnceAt(',');

            GeoCoordinate.TryParseCoordinate(sor.Before, out double lat);
            GeoCoordinate.TryParseCoordinate(sor.After, out double lon);

            return (lat, lon);
        }

        /// <summary>
        /// Copies the template folder, then three script files from the application's Javascript
        /// folder, into the temporary folder. The static flag limits this to once per process
        /// unless the folder has since been deleted.
        /// </summary>
        private void CreateTemporaryFolder()
        {
            if (temporaryFolderInitialized && Directory.Exists(temporaryFolder))
            {
                return;
            }

            // Setup editor files in the temporary folder
            FileUtility.CopyDirectory(templateFolder, temporaryFolder, true, true);
            string sourcePath = Path.Combine(ApplicationInformation.RtPath.BaseDirectory, "Javascript");
            FileUtility.CopyFileToDirectory(sourcePath, temporaryFolder, "jquery.min.js", true);
            FileUtility.CopyFileToDirectory(sourcePath, temporaryFolder, "scripts.min.js", true);
            FileUtility.CopyFileToDirectory(sourcePath, temporaryFolder, "map-view.min.js", true);

            temporaryFolderInitialized = true;
        }

        #region Fields

        private readonly PropertiesContext _pc;
        /// <summary>
        /// The menu handlers set this just before ShowMapDialog, which reads it together with
        /// CreateHtmlDocument to pick the template and to decide whether to save.
        /// </summary>
        private MapEditorMode _mode;

        private UserItemMap _userItemMap;

        private readonly string temporaryFolder;
        private readonly string templateFolder;

        #endregion
    }
}
