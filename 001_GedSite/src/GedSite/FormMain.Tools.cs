using System.Diagnostics;
using System.Windows.Forms;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using log4net.Appender;

namespace GedSite
{
    /// <summary>
    /// The tool menus of the main window: the wizards that add items to the settings, File >
    /// Browse Site, the input and output folders in the file manager, the logs, and Help > About.
    /// The publish menu of FormMain.Publish.cs is added with them.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// The definitions group whose members are the wizards, in menu order.
        /// </summary>
        private const string kWizardsGroupKey = "menu-wizards";

        /// <summary>
        /// The log4net appender of the application log (log4net.config).
        /// </summary>
        private const string kApplicationLogAppender = "LogFileAppender";

        private ToolStripMenuItem? _menuWizards;
        private ToolStripMenuItem? _menuFileBrowseSite;

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The main menu is made with the window's handle (FormMain.File.cs).
            if (!Visible || _menuWizards != null || MainMenuStrip == null)
                return;

            InitializeToolsMenus();
        }

        private void InitializeToolsMenus()
        {
            // The make commands join the File menu when the window is shown (FormMain.Make.cs);
            // Browse Site follows them.
            Shown += (s, e) => InitializeBrowseSiteMenu();

            _menuWizards = new ToolStripMenuItem(GetName("ui.menu-wizards")) { Name = "menuWizards" };
            foreach (var wizard in GetDefinitions().GetGroup(kWizardsGroupKey).Members)
            {
                string key = wizard.Key;
                _menuWizards.DropDownItems.Add(new ToolStripMenuItem(wizard.Name, null, (s, e) => LaunchWizard(key)) { Name = "menu-" + key });
            }
            _menuWizards.DropDownOpening += (s, e) => EnableItems(_menuWizards, PropertiesContext != null);
            EnableItems(_menuWizards, false);

            var menuInputFolder = new ToolStripMenuItem(GetName("ui.menu-input-folder")) { Name = "menuInputFolder" };
            menuInputFolder.DropDownItems.Add(new ToolStripMenuItem(GetName("ui.menu-input-folder-explore"), null, (s, e) => ExploreFolder(PropertiesContext?.Paths.InputFolder())) { Name = "menuInputFolderExplore" });
            menuInputFolder.DropDownOpening += (s, e) => EnableItems(menuInputFolder, PropertiesContext != null);

            var menuOutputFolder = new ToolStripMenuItem(GetName("ui.menu-output-folder")) { Name = "menuOutputFolder" };
            menuOutputFolder.DropDownItems.Add(new ToolStripMenuItem(GetName("ui.menu-output-folder-explore"), null, (s, e) => ExploreFolder(PropertiesContext?.Paths.OutputFolder())) { Name = "menuOutputFolderExplore" });
            menuOutputFolder.DropDownOpening += (s, e) => EnableItems(menuOutputFolder, PropertiesContext != null);

            var menuLogs = new ToolStripMenuItem(GetName("ui.menu-logs")) { Name = "menuLogs" };
            var menuLogsApplication = new ToolStripMenuItem(GetName("ui.menu-logs-application"), null, (s, e) => ShellOpen(GetApplicationLogPath())) { Name = "menuLogsApplication" };
            var menuLogsPublish = new ToolStripMenuItem(GetName("ui.menu-logs-publish"), null, (s, e) => ShellOpen(GetPublishLogPath())) { Name = "menuLogsPublish" };
            menuLogs.DropDownItems.AddRange(new ToolStripItem[] { menuLogsApplication, menuLogsPublish });
            // A log that has not been written yet cannot be opened.
            menuLogs.DropDownOpening += (s, e) =>
            {
                menuLogsApplication.Enabled = File.Exists(GetApplicationLogPath());
                menuLogsPublish.Enabled = File.Exists(GetPublishLogPath());
            };

            var menuHelp = new ToolStripMenuItem(GetName("ui.menu-help")) { Name = "menuHelp" };
            menuHelp.DropDownItems.Add(new ToolStripMenuItem(GetName("ui.menu-help-about"), null, (s, e) => ShowAbout()) { Name = "menuHelpAbout" });

            MainMenuStrip.Items.Add(_menuWizards);
            MainMenuStrip.Items.Add(menuInputFolder);
            MainMenuStrip.Items.Add(menuOutputFolder);
            InitializePublishMenu();
            MainMenuStrip.Items.Add(menuLogs);
            MainMenuStrip.Items.Add(menuHelp);
        }

        /// <summary>
        /// File > Browse Site, in a group of its own before the Exit group.
        /// </summary>
        private void InitializeBrowseSiteMenu()
        {
            if (_menuFileBrowseSite != null)
                return;

            _menuFileBrowseSite = new ToolStripMenuItem(GetName("ui.menu-file-browse-site"), null, (s, e) => BrowseSite()) { Name = "menuFileBrowseSite" };
            int separator = MenuFile.DropDownItems.IndexOf(MenuFile.DropDownItems.OfType<ToolStripSeparator>().LastOrDefault());
            int index = separator < 0 ? MenuFile.DropDownItems.Count : separator;
            MenuFile.DropDownItems.Insert(index, new ToolStripSeparator());
            MenuFile.DropDownItems.Insert(index + 1, _menuFileBrowseSite);
            MenuFile.DropDownOpening += (s, e) => _menuFileBrowseSite.Enabled = PropertiesContext != null;
            _menuFileBrowseSite.Enabled = PropertiesContext != null;
        }

        private static void EnableItems(ToolStripMenuItem menu, bool enabled)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
                item.Enabled = enabled;
        }

        /// <summary>
        /// Runs the wizard of the key over the open file; what it adds is shown in the editor.
        /// </summary>
        private void LaunchWizard(string key)
        {
            var pc = PropertiesContext;
            if (pc == null)
                return;

            log.Info("Wizard {0}", key);
            Wizard.Launch(pc, propertiesControl, key);
            UpdateFileTitle();
        }

        /// <summary>
        /// Opens the site's main page in the system's browser.
        /// </summary>
        private void BrowseSite()
        {
            var pc = PropertiesContext;
            if (pc == null)
                return;
            ShellOpen(pc.Paths.OutputFile("index.htm"));
        }

        private void ExploreFolder(string? folderPath)
        {
            if (folderPath == null)
                return;
            if (!Directory.Exists(folderPath))
            {
                Messenger.ShowMsg(this, MessageBoxIcon.Error, string.Format(GetName("ui.error-folder-not-found"), folderPath), MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
                return;
            }
            ShellOpen(folderPath);
        }

        /// <summary>
        /// Opens a file or folder with the program the system gives it.
        /// </summary>
        private void ShellOpen(string path)
        {
            log.Info("Opening {0}", path);
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true })?.Dispose();
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception or InvalidOperationException or FileNotFoundException)
            {
                log.Error("Opening {0} failed: {1}", path, ex.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, ex.Message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
            }
        }

        /// <summary>
        /// The file the application log appender writes; "" when there is none.
        /// </summary>
        private static string GetApplicationLogPath()
            => (Program.Log4netFactory?.GetAppenderByName(kApplicationLogAppender) as FileAppender)?.File ?? string.Empty;

        private static string GetPublishLogPath()
            => Path.Combine(ApplicationInformation.LogsFolderPath, GedSiteConstants.PublishLogFilename);

        /// <summary>
        /// The program's name and version and the components it is made with.
        /// </summary>
        private void ShowAbout()
        {
            string message = string.Format(GetName("ui.about-form-version"), ApplicationInformation.ApplicationName, ProgramVersion.ShortVersionString())
                + Environment.NewLine + Environment.NewLine + ApplicationInformation.ComponentDetails;
            Messenger.ShowMsg(this, MessageBoxIcon.Information, message, MessageBoxButtons.OK, GetName("ui.about-form-title"));
        }
    }
}
