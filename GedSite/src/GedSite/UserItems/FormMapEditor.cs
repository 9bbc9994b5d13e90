/*
 * Hosts a map web page in an embedded WebView2 browser, either as an editor with OK and Cancel or
 * as a preview with a single Done button. Initialize must run before the form loads, because Load
 * builds the page URI from the folder and file name it sets. Load restores the saved window
 * placement, creates the browser in a per-user temp data folder and then navigates.
 * SaveMapPropertiesAsync has the page write its live map state into elements and reads centre,
 * type, zoom and script back into the public properties. Closing the editor without a button
 * prompts to save.
 */
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using CalnoVia.Windows;
using CalnoVia.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GedSite.UserItems
{
    public class FormMapEditor : Form
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
        /// <summary>
        /// Shared by every instance; created once by the static constructor and handed to each
        /// browser environment.
        /// </summary>
        private static readonly string _userDataFolder;
        /// <summary>
        /// Set by both button handlers so FormClosing skips its prompt, and cleared again when the
        /// user cancels that prompt.
        /// </summary>
        private bool doneButtonClicked;
        private string saveChangesText;
        private string _htmlFileName;
        private string _editorFolder;
        private MapEditorMode _mode;

        private IContainer components;
        private Microsoft.Web.WebView2.WinForms.WebView2 webView;
        private Panel panelOkCloseButtons;
        private FlatCake.Controls.FlatButton buttonCancel;
        private FlatCake.Controls.FlatButton buttonOk;

        static FormMapEditor()
        {
            // Directory.CreateDirectory does nothing when the folder already exists, so later runs
            // reuse the same browser data.
            _userDataFolder = Path.Combine(Path.GetTempPath(), "GedSite.WebView2");
            Directory.CreateDirectory(_userDataFolder);
            log.Debug("WebView2 userDataFolder = " + _userDataFolder);
        }

        public string MapCenter { get; private set; }
        public string MapType { get; private set; }
        public int MapZoom { get; private set; }
        public string MapScript { get; private set; }
        public string BrowserInfo { get; private set; }

        public FormMapEditor()
        {
            // Stay empty until Initialize fills them; Load combines them into the page URI.
            _htmlFileName = string.Empty;
            _editorFolder = string.Empty;

            InitializeComponent();
            // Under Mono a button's own DialogResult closes the form before its Click handler marks the
            // close as the button's, so Cancel's handler sets the result itself.
            buttonCancel.DialogResult = DialogResult.None;

            panelOkCloseButtons.Layout += new LayoutEventHandler(WinFormsExtensions.BottomButtonPanel_Layout);
            // Unsubscribed in Dispose; until then, every change to the flat options reapplies the
            // window mode and back colour.
            FlatCake.FlatOptions.Options.Changed += new EventHandler(FlatCake_Changed);
            UpdateFontsAndColors();
        }

        private void FlatCake_Changed(object sender, EventArgs e)
        {
            UpdateFontsAndColors();
        }

        private void UpdateFontsAndColors()
        {
            FlatCake.FlatOptions.Options.SetWindowMode(this);
            BackColor = FlatCake.Colors.FlatPaint.FormColor.BackColor(FlatCake.FlatOptions.Options.Mode);
        }

        /// <summary>
        /// Edit mode keeps both buttons and loads map-edit.htm. Preview hides Cancel, moves OK into
        /// Cancel's slot, relabels it Done and loads map-view.htm instead.
        /// </summary>
        public void Initialize(PropertiesContext propertiesContext, MapEditorMode mode, string editorFolder)
        {
            _mode = mode;
            _htmlFileName = "map-edit.htm";
            _editorFolder = editorFolder;

            switch (mode)
            {
                case MapEditorMode.Edit:
                    Text = propertiesContext.GetName("ui.map-editor-window-title");
                    buttonOk.Text = propertiesContext.GetName("ui.button-ok");
                    buttonCancel.Text = propertiesContext.GetName("ui.button-cancel");
                    buttonCancel.Visible = true;
                    break;
                case MapEditorMode.Preview:
                    Text = propertiesContext.GetName("ui.map-preview-window-title");
                    buttonOk.Text = propertiesContext.GetName("ui.button-done");
                    buttonOk.Left = buttonCancel.Left;
                    buttonCancel.Visible = false;
                    _htmlFileName = "map-view.htm";
                    break;
            }

            // Text for the save prompt shown when the editor is closed without a button.
            saveChangesText = propertiesContext.GetName("ui.property-editor-save-changes");
        }

        /// <summary>
        /// The flag is set before Close so MapEditor_FormClosing returns without asking to save.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            doneButtonClicked = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            doneButtonClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The page script must run first so the elements hold the current map state rather than
        /// the state at load; each element is then read in its own awaited script call. A zoom text
        /// that is not a whole number, such as "abc", is stored as 0.
        /// </summary>
        public async Task<bool> SaveMapPropertiesAsync()
        {
            // First, call the JS editor function to update the hidden fields from the
            // live map state.
            await webView.CoreWebView2.ExecuteScriptAsync("saveMapEditorProperties()");

            // Then read each hidden field individually.

            // map-center field
            MapCenter = await GetHtmlElementString("mapcenter");

            // maptype field
            MapType = await GetHtmlElementString("maptype");

            // mapzoom field
            MapZoom = await GetHtmlElementInt("mapzoom", 0);

            // mapscript field
            MapScript = await GetHtmlElementString("mapscript");

            // A page that ran no script (no browser runtime) answers an empty centre: nothing is saved.
            return MapCenter.Length > 0;
        }

        /// <summary>
        /// ExecuteScriptAsync returns the script's result as JSON, so the quoted innerText is
        /// deserialized; a JSON null becomes an empty string.
        /// </summary>
        private async Task<string> GetHtmlElementString(string elementId)
        {
            string json = await webView.CoreWebView2.ExecuteScriptAsync(
                "document.querySelector('#" + elementId + "').innerText"
            );
            return JsonSerializer.Deserialize<string>(json) ?? string.Empty;
        }

        /// <summary>
        /// Same read as GetHtmlElementString, then parsed; null or non-numeric text returns
        /// defaultValue, so "12" gives 12 and "" gives 0.
        /// </summary>
        private async Task<int> GetHtmlElementInt(string elementId, int defaultValue = 0)
        {
            string json = await webView.CoreWebView2.ExecuteScriptAsync(
                "document.querySelector('#" + elementId + "').innerText"
            );
            string text = JsonSerializer.Deserialize<string>(json);
            if (!int.TryParse(text, out int value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Only an Edit-mode close not made by a button asks to save. Yes closes with OK, No closes
        /// with Cancel, and Cancel or any other answer stops the close. At Windows shutdown the
        /// Cancel choice is not offered.
        /// </summary>
        private void MapEditor_FormClosing(object? sender, FormClosingEventArgs e)
        {
            if (doneButtonClicked || _mode == MapEditorMode.Preview) { return; }
            MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                buttons = MessageBoxButtons.YesNo;
            }

            DialogResult result = Messenger.ShowMsg(this, MessageBoxIcon.Question, saveChangesText, buttons, "");
            switch (result)
            {
                case DialogResult.Yes:
                    DialogResult = DialogResult.OK;
                    break;
                case DialogResult.No:
                    DialogResult = DialogResult.Cancel;
                    break;
                default:
                    // Leaving the flag false makes the next close attempt ask again.
                    doneButtonClicked = false;
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// The handler is attached before ConfigureWebView so it sees the initialization result.
        /// Source is set only after the core is ready; setting it earlier would start the browser
        /// with a default environment instead of the shared data folder.
        /// </summary>
        private async void FormMapEditor_Load(object sender, EventArgs e)
        {
            string placement = GedSite.Properties.Settings.Default.form_map_editor_placement;
            if (!string.IsNullOrEmpty(placement))
            {
                WindowPlacement.SetPlacement(Handle, placement);
                WindowVisible.EnsureVisible(this, 50, 50);
            }

            webView.CoreWebView2InitializationCompleted += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(WebView_CoreWebView2InitializationCompleted);
            await ConfigureWebView();
            webView.Source = new Uri(Path.Combine(_editorFolder, _htmlFileName));
        }

        private async Task ConfigureWebView()
        {
            Microsoft.Web.WebView2.Core.CoreWebView2Environment environment = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(userDataFolder: _userDataFolder);
            await webView.EnsureCoreWebView2Async(environment);
        }

        /// <summary>
        /// After a successful start, the browser's own accelerator keys and right-click menus are
        /// turned off.
        /// </summary>
        private void WebView_CoreWebView2InitializationCompleted(object? sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            }
        }

        /// <summary>
        /// Saved here and restored by the next Load, which also keeps the window at least partly on
        /// screen.
        /// </summary>
        private void FormMapEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            GedSite.Properties.Settings.Default.form_map_editor_placement = WindowPlacement.GetPlacement(Handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            if (disposing)
            {
                FlatCake.FlatOptions.Options.Changed -= new EventHandler(FlatCake_Changed);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            panelOkCloseButtons = new Panel();
            buttonCancel = new FlatCake.Controls.FlatButton();
            buttonOk = new FlatCake.Controls.FlatButton();
            ((ISupportInitialize)webView).BeginInit();
            panelOkCloseButtons.SuspendLayout();
            SuspendLayout();
            //
            // webView
            //
            webView.AllowExternalDrop = false;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = Color.White;
            webView.Dock = DockStyle.Fill;
            webView.Location = new Point(0, 0);
            webView.Margin = new Padding(4, 3, 4, 3);
            webView.MinimumSize = new Size(23, 23);
            webView.Name = "webView";
            webView.Size = new Size(924, 621);
            webView.TabIndex = 1007;
            webView.ZoomFactor = 1d;
            //
            // panelOkCloseButtons
            //
            panelOkCloseButtons.Controls.Add(buttonCancel);
            panelOkCloseButtons.Controls.Add(buttonOk);
            panelOkCloseButtons.Dock = DockStyle.Bottom;
            panelOkCloseButtons.Location = new Point(0, 621);
            panelOkCloseButtons.Margin = new Padding(0);
            panelOkCloseButtons.Name = "panelOkCloseButtons";
            panelOkCloseButtons.Size = new Size(924, 37);
            panelOkCloseButtons.TabIndex = 1006;
            //
            // buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Highlight = false;
            buttonCancel.Location = new Point(796, 7);
            buttonCancel.Margin = new Padding(4, 3, 4, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(125, 27);
            buttonCancel.TabIndex = 1002;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new EventHandler(ButtonCancel_Click);
            //
            // buttonOk
            //
            buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonOk.Highlight = false;
            buttonOk.Location = new Point(664, 7);
            buttonOk.Margin = new Padding(4, 3, 4, 3);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(125, 27);
            buttonOk.TabIndex = 1001;
            buttonOk.Text = "OK";
            buttonOk.Click += new EventHandler(ButtonOk_Click);
            //
            // FormMapEditor
            //
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(924, 658);
            Controls.Add(webView);
            Controls.Add(panelOkCloseButtons);
            Margin = new Padding(4, 3, 4, 3);
            MinimumSize = new Size(371, 363);
            Name = "FormMapEditor";
            StartPosition = FormStartPosition.Manual;
            Text = "Map Editor";
            FormClosing += new FormClosingEventHandler(MapEditor_FormClosing);
            FormClosed += new FormClosedEventHandler(FormMapEditor_FormClosed);
            Load += new EventHandler(FormMapEditor_Load);
            ((ISupportInitialize)webView).EndInit();
            panelOkCloseButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
