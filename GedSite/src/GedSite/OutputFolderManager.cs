/*
 * Deletes the output folder and recreates it with a fixed set of subfolders. A failed delete is
 * logged and makes the method return false, but creation is still tried. A failed creation throws
 * an IOException with a localized message.
 */
using CalnoVia.Utility;
using System.IO;
using System.Reflection;
namespace GedSite
{
    internal static class OutputFolderManager
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public static bool MakeOutputFolders(CalnoVia.Properties.PropertiesContext propertiesContext)
        {
            bool status = true;
            string outputFolder = propertiesContext.Paths.OutputFolder();

            try
            {
                if (Directory.Exists(outputFolder))
                {
                    log.Info("Attempting to delete output folder '{0}'", outputFolder);
                    Directory.Delete(outputFolder, true);
                    // Waits a bounded time so the recreation below does not run while the deletion
                    // is still pending.
                    FileUtility.WaitForDeletion(outputFolder, 5000);
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Error deleting output folder: " + ex.Message);
                status = false;
            }
            try
            {
                log.Info("Creating output folder subfolders");
                // CreateDirectory does nothing for folders that already exist, so this also works
                // after a failed delete.
                Directory.CreateDirectory(outputFolder);
                Directory.CreateDirectory(Path.Combine(outputFolder, GedSitePaths.ExhibitFolderName));
                Directory.CreateDirectory(Path.Combine(outputFolder, GedSitePaths.ExhibitPagesFolderName));
                Directory.CreateDirectory(Path.Combine(outputFolder, GedSitePaths.ThumbFolderName));
                Directory.CreateDirectory(Path.Combine(outputFolder, GedSitePaths.UserImagesFolderName));
                Directory.CreateDirectory(Path.Combine(outputFolder, GedSitePaths.JavascriptFolderName));
            }
            catch (System.Exception ex)
            {
                throw new IOException(string.Format(propertiesContext.GetName("ui.error-folder-creation-failed"), outputFolder), ex);
            }
            return status;
        }
    }
}
