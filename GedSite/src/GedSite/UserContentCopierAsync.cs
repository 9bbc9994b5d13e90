/*
 * Copies the user's input folder into the output folder. Subfolders are mirrored first,
 * recursively and at the same relative paths, skipping any folder named include. Then the files
 * directly in the input folder are copied: stylesheets go to the styles folder and everything else
 * goes to the user pages folder.
 */
using log4net;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using CalnoVia.Utility;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Windows;

namespace GedSite
{
    using BackgroundWorker = System.ComponentModel.BackgroundWorker;

    internal sealed class UserContentCopierAsync
    {
        private static readonly CalnoVia.Utility.ILogger log = CalnoVia.Utility.LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public UserContentCopierAsync(PropertiesContext propertiesContext)
        {
            this._pc = propertiesContext;
            this._fileCopier = new FileCopier(propertiesContext);
            this._inputFolderPath = propertiesContext.Paths.InputFolder();
            this._outputFolderPath = propertiesContext.Paths.OutputFolder();
        }

        internal void DoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
            worker.ReportProgress(0);

            // Both target folders are created up front so the top-level files have somewhere to
            // go.
            Directory.CreateDirectory(_pc.Paths.OutputFolder(GedSitePaths.StylesFolderName));
            Directory.CreateDirectory(_pc.Paths.OutputFolder(GedSitePaths.UserPagesFolderName));

            this.CopySubFolders();
            this.CopyInputFolderFiles();
        }

        private void CopyInputFolderFiles()
        {
            log.Info("Copying input folder files");

            DirectoryInfo userFilesDI = new DirectoryInfo(this._inputFolderPath);
            foreach (FileInfo file in userFilesDI.GetFiles())
            {
                this._fileCopier.Copy(file.FullName, GetDestinationFolder(file), true);
            }
        }

        private void CopySubFolders()
        {
            // copyFiles is false at the top level because CopyInputFolderFiles places the root
            // files instead.
            FolderCopy(this._inputFolderPath, string.Empty, false, true);
        }

        /// <summary>
        /// Recurses depth first. For example, input\images\people\a.jpg is reached through the
        /// relative names images and then images\people, and a.jpg is copied into that relative
        /// folder.
        /// </summary>
        private void FolderCopy(string inputFolder, string outputFolderName, bool copyFiles, bool copySubFolders)
        {
            string outputFolder = Path.Combine(_outputFolderPath, outputFolderName);
            log.Info("Copying '{0}' to '{1}'", inputFolder, outputFolder);

            if (!Directory.Exists(outputFolder))
            {
                Directory.CreateDirectory(outputFolder);
            }

            DirectoryInfo di = new DirectoryInfo(inputFolder);

            if (copyFiles)
            {
                foreach (FileInfo userFile in di.GetFiles())
                {
                    this._fileCopier.Copy(userFile.FullName, outputFolderName, true);
                }
            }

            if (copySubFolders)
            {
                foreach (DirectoryInfo subFolder in di.GetDirectories())
                {
                    // The match ignores case, so a folder named Include and everything under it is
                    // skipped at any depth.
                    if (!subFolder.Name.EqualsIgnoreCase("include"))
                    {
                        FolderCopy(subFolder.FullName, Path.Combine(outputFolderName, subFolder.Name), true, true);
                    }
                }
            }
        }

        private static string GetDestinationFolder(FileInfo file)
        {
            // Lower-cased so that .CSS or .LCSS files also go to the styles folder.
            string extension = file.Extension.ToLower();

            return (extension == ".css" || extension == ".lcss") ? GedSitePaths.StylesFolderName : GedSitePaths.UserPagesFolderName;
        }

        private readonly PropertiesContext _pc;
        private readonly FileCopier _fileCopier;
        private readonly string _inputFolderPath;
        private readonly string _outputFolderPath;
    }
}
