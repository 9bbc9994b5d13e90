using System.ComponentModel;
using System.Windows.Forms;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.TMG;
using CalnoVia.Utility;
using GedSite.Gedcom;

namespace GedSite
{
    /// <summary>
    /// The data part of the main window: after a settings file is opened its genealogy database
    /// (database.database) is loaded behind a progress form, and File > Reload Data File loads it again.
    /// </summary>
    public partial class FormMain
    {
        private IFormProgressTask? _dataLoader;

        /// <summary>
        /// Raised on the UI thread when a data file load has ended, loaded or not (canceled when no
        /// data file could be loaded).
        /// </summary>
        internal event RunWorkerCompletedEventHandler? DataLoaded;

        /// <summary>
        /// A data file is being loaded.
        /// </summary>
        internal bool IsDataLoading => _dataLoader != null;

        /// <summary>
        /// File > Reload Data File, before the File menu's separator.
        /// </summary>
        private void InitializeReloadMenu()
        {
            var menuFileReloadDataFile = new ToolStripMenuItem(GetName("ui.menu-file-reload-data-file"), null, (s, e) => ReloadDataFile()) { Name = "menuFileReloadDataFile" };
            int separator = MenuFile.DropDownItems.IndexOf(MenuFile.DropDownItems.OfType<ToolStripSeparator>().FirstOrDefault());
            MenuFile.DropDownItems.Insert(separator < 0 ? MenuFile.DropDownItems.Count : separator, menuFileReloadDataFile);
            MenuFile.DropDownOpening += (s, e) => menuFileReloadDataFile.Enabled = PropertiesContext != null;
        }

        private void ReloadDataFile()
        {
            var pc = PropertiesContext;
            if (pc == null)
                return;
            // Not while a load or a make is running: the makers read the database.
            if (IsDataLoading || _siteMaker != null || _styleMaker != null)
            {
                Messenger.ShowMsg(this, MessageBoxIcon.Information, GetName("ui.data-reload-blocked"), MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
                return;
            }
            string message = string.Format(GetName("ui.data-reload-confirm"), GetDataFilePath(pc));
            if (Messenger.ShowMsg(this, MessageBoxIcon.Question, message, MessageBoxButtons.YesNo, ApplicationInformation.ApplicationName) == DialogResult.Yes)
                LoadDataFile();
        }

        /// <summary>
        /// The data file of the settings, relative to the settings file's folder; "" when none is named.
        /// </summary>
        private static string GetDataFilePath(PropertiesContext pc)
        {
            string value = pc.File.GetValueString("database.database").Trim();
            if (value.Length == 0)
                return string.Empty;
            value = FolderSet.NormalizeSeparators(value);
            if (Path.IsPathRooted(value))
                return value;
            string folder = Path.GetDirectoryName(pc.File.FilePath) ?? string.Empty;
            return Path.GetFullPath(Path.Combine(folder, value));
        }

        /// <summary>
        /// Loads the data file the settings name: a GEDCOM file with the GEDCOM loader, a TMG project
        /// with <see cref="TmgLoaderAsync"/>.
        /// </summary>
        private void LoadDataFile()
        {
            var pc = PropertiesContext;
            if (pc == null || IsDataLoading)
                return;
            string filePath = GetDataFilePath(pc);
            if (filePath.Length == 0)
            {
                log.Info("The settings name no data file");
                // -m makes nothing then; it tells why, as for a missing file.
                if (_startup.MakePending)
                    ShowMakeMessage(MessageBoxIcon.Error, GetName("ui.error-no-data-file"));
                DataLoaded?.Invoke(this, new RunWorkerCompletedEventArgs(null, null, true));
                return;
            }
            if (!File.Exists(filePath))
            {
                log.Error("Data file not found: {0}", filePath);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-data-file-not-found"), filePath));
                DataLoaded?.Invoke(this, new RunWorkerCompletedEventArgs(null, null, true));
                return;
            }

            log.Info("Loading data file {0}", filePath);
            // Anything that is not a GEDCOM file is taken to be a TMG project (its .pjc file), loaded
            // with the data set of database.dataset.
            IFormProgressTask loader = GedcomLoader.IsGedcomFile(filePath)
                ? new GedcomLoaderAsync(this, filePath, pc)
                : new TmgLoaderAsync(this, filePath, pc.File.GetValueInt("database.dataset"), pc) { PrinterCodes = new HtmlPrinterCodes() };
            loader.WorkCompleted += DataLoader_WorkCompleted;
            _dataLoader = loader;
            loader.Run();
        }

        private void DataLoader_WorkCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            string filePath = PropertiesContext != null ? GetDataFilePath(PropertiesContext) : string.Empty;
            (_dataLoader as IDisposable)?.Dispose();
            _dataLoader = null;

            if (e.Error != null)
            {
                log.Error("Data file {0} not loaded: {1}", filePath, e.Error.Message);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-data-file-error"), filePath, e.Error.Message));
            }
            else if (!e.Cancelled)
            {
                log.Info("Loaded {0}: {1} people, {2} families, {3} sources", filePath, Database.People.Count, Database.Families.Count, Database.Sources.Count);
                // The tag types of the data, offered by name by the editor's tag type lists.
                PropertiesContext?.AddDataList("tag-types", Database.TagTypes.OrderBy(t => t.Name, StringComparer.OrdinalIgnoreCase)
                    .Select(t => (IPropertySourceListItem)new PropertySourceListItem(t.Key, t.Name)).ToList());
            }
            DataLoaded?.Invoke(this, e);
        }
    }
}
