using System.Windows.Forms;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using GedSite.SDF;

namespace GedSite
{
    /// <summary>
    /// The older settings format in the main window: File > Open on an .sdf file converts it into a
    /// new settings file beside it, which is then the open file. The conversion log is
    /// <see cref="SdfConverter.LogFilePath"/>.
    /// </summary>
    public partial class FormMain
    {
        private const string kSdfExtension = ".sdf";

        /// <summary>
        /// File > Open's choices: the settings files, and those of the older format, which it converts.
        /// </summary>
        private const string kOpenFileFilter = "GedSite settings (*.gsfile)|*.gsfile|Older settings (*.sdf)|*.sdf|All files (*.*)|*.*";

        /// <summary>
        /// True for a file of the older settings format.
        /// </summary>
        private static bool IsSdfFile(string filePath)
            => Path.GetExtension(filePath).Equals(kSdfExtension, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Converts the old settings file into a new one of the same name, made from the new-file
        /// template, saves it and opens it. When that file exists, the user names another.
        /// </summary>
        private bool OpenSdfFile(string sdfFilePath)
        {
            string filePath = Path.ChangeExtension(sdfFilePath, "." + kFileExtension);
            if (File.Exists(filePath))
            {
                using var dialog = new SaveFileDialog
                {
                    Title = GetName("ui.menu-file-new"),
                    Filter = kFileFilter,
                    DefaultExt = kFileExtension,
                    AddExtension = true,
                    InitialDirectory = Path.GetDirectoryName(filePath),
                    FileName = Path.GetFileName(filePath),
                };
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                filePath = dialog.FileName;
            }

            PropertyFile file;
            try
            {
                file = new PropertyFile(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, FolderSet.NormalizeSeparators(kNewFileTemplate)));
                file.Version = ProgramVersion.Version;
                var paths = new GedSitePaths { BasePath = filePath };
                var pc = new PropertiesContext(file, GetDefinitions(), paths, GetFolderSet());
                // The old file is read before anything is written, so one that is no settings
                // document leaves no new file behind.
                var converter = new SdfConverter(pc, sdfFilePath);
                file.Save(filePath);
                Directory.CreateDirectory(paths.GetInputFolderPath(filePath));
                converter.Convert();
                file.Save();
                log.Info("Converted '{0}' to '{1}', log '{2}'", sdfFilePath, filePath, SdfConverter.LogFilePath);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.Xml.XmlException)
            {
                log.Error("Convert '{0}' failed: {1}", sdfFilePath, ex.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, ex.Message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
                return false;
            }

            SetFile(file, false);
            return true;
        }
    }
}
