using System.Windows.Forms;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite
{
    /// <summary>
    /// The settings-file part of the main window: File > New, Open, Save and Save As, the file
    /// named on the command line, the version check and the upgrade of older files.
    /// </summary>
    public partial class FormMain
    {
        private const string kFileFilter = "GedSite settings (*.gsfile)|*.gsfile|All files (*.*)|*.*";
        private const string kFileExtension = "gsfile";
        private const string kDefinitionsFileName = @"Properties\definitions.xml";
        private const string kNewFileTemplate = @"Templates\new.gsfile";

        private ToolStripMenuItem? _menuFile;
        private StatusStrip? _statusStrip;
        private ToolStripStatusLabel? _statusFile;

        private FolderSet? _folderSet;
        private PropertyDefinitions? _definitions;
        private StringsCatalog? _uiNames;

        /// <summary>
        /// The open settings file with its definitions, paths and folders; null when none is open.
        /// </summary>
        internal PropertiesContext? PropertiesContext { get; private set; }

        /// <summary>
        /// Raised after a settings file was opened, or made from the new-file template.
        /// </summary>
        internal event EventHandler<ApplicationFileOpenedEventArgs>? FileOpened;

        /// <summary>
        /// The main menu's File menu, to which the other parts of the window add their commands.
        /// </summary>
        internal ToolStripMenuItem MenuFile => _menuFile!;

        #region Runtime data

        /// <summary>
        /// The user application folder comes first, so files there replace the runtime folder's.
        /// </summary>
        private FolderSet GetFolderSet()
        {
            if (_folderSet == null)
            {
                var folderSet = new FolderSet(ApplicationInformation.UserApplicationFolder);
                folderSet.AddFolder(ApplicationInformation.RtPath.BaseDirectory);
                _folderSet = folderSet;
            }
            return _folderSet;
        }

        private PropertyDefinitions GetDefinitions()
            => _definitions ??= new PropertyDefinitions(GetFolderSet().GetFilePath(kDefinitionsFileName));

        /// <summary>
        /// The names of the user interface language (Settings ui_language).
        /// </summary>
        private StringsCatalog GetUiNames()
        {
            if (_uiNames == null)
            {
                var pc = new PropertiesContext(new PropertyFile(), GetDefinitions(), new GedSitePaths(), GetFolderSet());
                pc.LoadNames(Properties.Settings.Default.ui_language);
                _uiNames = pc.Names;
            }
            return _uiNames;
        }

        private string GetName(string key)
        {
            if (PropertiesContext != null)
                return PropertiesContext.GetName(key);
            return GetUiNames().TryGetValue(key, out string name) ? name : key;
        }

        #endregion

        #region Menu

        private void InitializeFileMenu()
        {
            var menuStrip = new MenuStrip { Name = "menuStrip" };
            _menuFile = new ToolStripMenuItem(GetName("ui.menu-file")) { Name = "menuFile" };
            _menuFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(GetName("ui.menu-file-new"), null, (s, e) => NewFile(), Keys.Control | Keys.N) { Name = "menuFileNew" },
                new ToolStripMenuItem(GetName("ui.menu-file-open"), null, (s, e) => OpenFileWithDialog(), Keys.Control | Keys.O) { Name = "menuFileOpen" },
                new ToolStripMenuItem(GetName("ui.menu-file-save"), null, (s, e) => SaveFile(), Keys.Control | Keys.S) { Name = "menuFileSave" },
                new ToolStripMenuItem(GetName("ui.menu-file-save-as"), null, (s, e) => SaveFileAs()) { Name = "menuFileSaveAs" },
                new ToolStripMenuItem(GetName("ui.menu-file-save-and-close"), null, (s, e) => SaveAndCloseFile()) { Name = "menuFileSaveAndClose" },
                new ToolStripMenuItem(GetName("ui.menu-file-cancel-changes"), null, (s, e) => CancelChanges()) { Name = "menuFileCancelChanges" },
                new ToolStripMenuItem(GetName("ui.menu-file-close"), null, (s, e) => CloseFile()) { Name = "menuFileClose" },
                new ToolStripSeparator(),
                new ToolStripMenuItem(GetName("ui.menu-file-exit"), null, (s, e) => Close()) { Name = "menuFileExit" },
            });
            _menuFile.DropDownOpening += (s, e) => UpdateFileMenu();
            menuStrip.Items.Add(_menuFile);

            var menuEdit = new ToolStripMenuItem(GetName("ui.menu-edit")) { Name = "menuEdit" };
            menuEdit.DropDownItems.Add(new ToolStripMenuItem(GetName("ui.menu-edit-preferences"), null, (s, e) => EditPreferences()) { Name = "menuEditPreferences" });
            menuStrip.Items.Add(menuEdit);

            _statusFile = new ToolStripStatusLabel { Name = "statusFile", Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            _statusStrip = new StatusStrip { Name = "statusStrip" };
            _statusStrip.Items.Add(_statusFile);

            Controls.Add(_statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            UpdateFileMenu();
            UpdateFileTitle();
        }

        private void UpdateFileMenu()
        {
            bool isOpen = PropertiesContext != null;
            _menuFile!.DropDownItems["menuFileSave"].Enabled = isOpen;
            _menuFile.DropDownItems["menuFileSaveAs"].Enabled = isOpen;
            _menuFile.DropDownItems["menuFileSaveAndClose"].Enabled = isOpen;
            _menuFile.DropDownItems["menuFileCancelChanges"].Enabled = isOpen && PropertiesContext!.File.Changed;
            _menuFile.DropDownItems["menuFileClose"].Enabled = isOpen;
        }

        /// <summary>
        /// The window title names the open file, with "*" while it has unsaved changes.
        /// </summary>
        private void UpdateFileTitle()
        {
            var file = PropertiesContext?.File;
            if (file == null)
            {
                Text = ApplicationInformation.ApplicationName;
                if (_statusFile != null)
                    _statusFile.Text = string.Empty;
                return;
            }

            Text = Path.GetFileNameWithoutExtension(file.FilePath) + (file.Changed ? "*" : "") + " - " + ApplicationInformation.ApplicationName;
            if (_statusFile != null)
                _statusFile.Text = file.FilePath;
        }

        #endregion

        #region Commands

        private void FormMain_File_Shown(object? sender, EventArgs e)
        {
            // The command line names at most one settings file; one that cannot be opened ends an
            // unattended run, as there is nothing to make.
            if (_startup.Files.Count > 0 && !OpenFile(_startup.Files[0]))
                ExitIfPending(false);
        }

        private void FormMain_File_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // An unattended run (-mx) ends without asking; its file is left as it was saved.
            if (!_startup.ExitPending && !QuerySaveChanges())
                e.Cancel = true;
        }

        /// <summary>
        /// Asks whether to save a changed file; false when the user cancels.
        /// </summary>
        private bool QuerySaveChanges()
        {
            var file = PropertiesContext?.File;
            if (file == null || !file.Changed)
                return true;

            string message = string.Format(GetName("ui.file-save"), file.FilePath);
            switch (Messenger.ShowMsg(this, MessageBoxIcon.Question, message, MessageBoxButtons.YesNoCancel, ApplicationInformation.ApplicationName))
            {
                case DialogResult.Yes:
                    return SaveFile();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Makes a settings file from the new-file template at a place the user chooses, and opens it.
        /// </summary>
        private void NewFile()
        {
            if (!QuerySaveChanges())
                return;

            using var dialog = new SaveFileDialog
            {
                Title = GetName("ui.menu-file-new"),
                Filter = kFileFilter,
                DefaultExt = kFileExtension,
                AddExtension = true,
            };
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                var file = new PropertyFile(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, FolderSet.NormalizeSeparators(kNewFileTemplate)));
                file.Version = ProgramVersion.Version;
                file.Save(dialog.FileName);
                SetFile(file, true);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.Xml.XmlException)
            {
                log.Error("New file '{0}' failed: {1}", dialog.FileName, ex.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, ex.Message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
            }
        }

        private void OpenFileWithDialog()
        {
            if (!QuerySaveChanges())
                return;

            using var dialog = new OpenFileDialog
            {
                Title = GetName("ui.menu-file-open"),
                Filter = kOpenFileFilter,
                DefaultExt = kFileExtension,
                CheckFileExists = true,
            };
            if (dialog.ShowDialog(this) == DialogResult.OK)
                OpenFile(dialog.FileName);
        }

        /// <summary>
        /// Opens the settings file. A file of a newer program is refused; an older one is upgraded
        /// and marked changed.
        /// </summary>
        internal bool OpenFile(string filePath)
        {
            filePath = Path.GetFullPath(filePath);
            if (!File.Exists(filePath))
            {
                log.Error("Settings file not found: {0}", filePath);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-gedsite-file-not-found"), filePath));
                return false;
            }
            if (IsSdfFile(filePath))
                return OpenSdfFile(filePath);

            PropertyFile file;
            try
            {
                file = new PropertyFile(filePath);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.Xml.XmlException)
            {
                log.Error("Open '{0}' failed: {1}", filePath, ex.Message);
                ShowMakeMessage(MessageBoxIcon.Error, ex.Message);
                return false;
            }

            if (file.Version.CompareTo(ProgramVersion.Version) > 0)
            {
                log.Warn("'{0}' is version {1}, newer than the program {2}", filePath, file.Version, ProgramVersion.Version);
                string message = string.Format(GetName("ui.file-version-newer-than-program"), filePath,
                    file.Version.ToString(3), ProgramVersion.ShortVersionString());
                ShowMakeMessage(MessageBoxIcon.Error, message);
                return false;
            }

            try
            {
                SetFile(file, false);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                log.Error("Open '{0}' failed: {1}", filePath, ex.Message);
                ShowMakeMessage(MessageBoxIcon.Error, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes the file the open one; an older file is upgraded first.
        /// </summary>
        private void SetFile(PropertyFile file, bool isFromNewTemplate)
        {
            var paths = new GedSitePaths { BasePath = file.FilePath };
            // The input folder holds the user's files for the site; it is made beside the file.
            Directory.CreateDirectory(paths.GetInputFolderPath(file.FilePath));
            var pc = new PropertiesContext(file, GetDefinitions(), paths, GetFolderSet()) { Names = GetUiNames() };
            // The map link services are the definition files in Scripts\MapLinks, named as the
            // place links look them up.
            pc.AddDataList("map-link-services", GetFolderSet().GetSubFolders(@"Scripts\MapLinks", false)
                .SelectMany(folder => Directory.GetFiles(folder, "*.xml")).Select(Path.GetFileNameWithoutExtension).Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(name => (IPropertySourceListItem)new PropertySourceListItem(name, name)).ToList());

            if (file.Version.CompareTo(ProgramVersion.Version) < 0)
            {
                var converter = new GedSiteFileConverter(file);
                int changes = converter.Convert(paths);
                log.Info("Upgraded '{0}' from version {1} with {2} changes", file.FilePath, file.Version, changes);
                file.Version = ProgramVersion.Version;
                file.Changed = true;
            }

            PropertiesContext = pc;
            ApplicationInformation.PropertiesLoaded = true;
            propertiesControl.Initialize(pc);
            UpdateFileMenu();
            UpdateFileTitle();
            FileOpened?.Invoke(this, new ApplicationFileOpenedEventArgs(file.FilePath, isFromNewTemplate));
        }

        /// <summary>
        /// Edits the program's preferences, which are kept in the user settings, not in the file.
        /// </summary>
        private void EditPreferences()
        {
            IExternalDocument document = new PreferenceValues();
            var pc = new PropertiesContext(new PropertyFile(), GetDefinitions(), new GedSitePaths(), GetFolderSet())
            {
                Names = GetUiNames(),
                DefinitionsGroupKey = "preferences",
            };
            pc.ParentElement = document.Load();

            using var form = new FormPropertyEditor { Text = GetName("ui.menu-edit-preferences").TrimEnd('.') };
            form.Initialize(pc);
            if (form.ShowDialog(this) != DialogResult.OK)
                return;

            document.Save(pc.ParentElement);
            PropertyControlTree.ShowListItemToolTips = Properties.Settings.Default.ui_show_list_tooltips;
            try
            {
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                log.Error("Saving the user settings failed: {0}", ex.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, string.Format(GetName("ui.error-saving-external-document"), ex.Message), MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
            }
        }

        /// <summary>
        /// Closes the open file, asking first whether to save its changes.
        /// </summary>
        private void CloseFile()
        {
            if (PropertiesContext == null || !QuerySaveChanges())
                return;
            ClearFile();
        }

        private void SaveAndCloseFile()
        {
            if (PropertiesContext != null && SaveFile())
                ClearFile();
        }

        /// <summary>
        /// Drops the changes by opening the file again as it was last saved.
        /// </summary>
        private void CancelChanges()
        {
            var file = PropertiesContext?.File;
            if (file == null)
                return;
            string filePath = file.FilePath;
            ClearFile();
            OpenFile(filePath);
        }

        private void ClearFile()
        {
            PropertiesContext = null;
            ApplicationInformation.PropertiesLoaded = false;
            propertiesControl.Clear();
            UpdateFileMenu();
            UpdateFileTitle();
        }

        /// <summary>
        /// Writes the open file back; false when it failed.
        /// </summary>
        private bool SaveFile()
        {
            var file = PropertiesContext?.File;
            if (file == null)
                return false;
            return SaveFile(file.FilePath, false);
        }

        private bool SaveFileAs()
        {
            var file = PropertiesContext?.File;
            if (file == null)
                return false;

            using var dialog = new SaveFileDialog
            {
                Title = GetName("ui.menu-file-save-as"),
                Filter = kFileFilter,
                DefaultExt = kFileExtension,
                AddExtension = true,
                InitialDirectory = Path.GetDirectoryName(file.FilePath),
                FileName = Path.GetFileName(file.FilePath),
            };
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return false;

            return SaveFile(dialog.FileName, true);
        }

        private bool SaveFile(string filePath, bool isSaveAs)
        {
            var pc = PropertiesContext!;
            try
            {
                pc.File.Save(filePath);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                log.Error("Save '{0}' failed: {1}", filePath, ex.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, string.Format(GetName("ui.file-resource-in-use"), filePath), MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
                return false;
            }

            // The project folders follow the file to its new place, where its input folder is made
            // as Open and New make it.
            if (isSaveAs && pc.Paths is GedSitePaths paths)
            {
                paths.BasePath = filePath;
                Directory.CreateDirectory(paths.GetInputFolderPath(filePath));
            }

            UpdateFileTitle();
            return true;
        }

        #endregion
    }
}
