/*
 * Builds the site stylesheet gs-site.css in the output styles folder while a progress form is
 * shown. Run creates the form and hands this task to it. DoWork receives the background worker and
 * may first copy theme files and the user's input folder. It then assembles the stylesheet in a
 * fixed order and copies a separate pedigree stylesheet. RunWorkerCompleted passes the result on
 * through WorkCompleted. CSS rules later in a sheet win over earlier ones of equal specificity, so
 * the section order in CreateSiteCssFile decides which styles override which.
 */
using log4net;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace GedSite
{
    using BackgroundWorker = System.ComponentModel.BackgroundWorker;
    using Environment = System.Environment;

    internal sealed class StyleMakerAsync : CalnoVia.Utility.IFormProgressTask, IDisposable
    {
        private static readonly CalnoVia.Utility.ILogger log = CalnoVia.Utility.LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public StyleMakerAsync(Control owner, CalnoVia.Properties.PropertiesContext propertiesContext, Layouts layouts, CssPropertySet siteTheme)
        {
            _owner = owner;
            _pc = propertiesContext;
            _layouts = layouts;
            _siteTheme = siteTheme;
        }

        public event RunWorkerCompletedEventHandler WorkCompleted;

        /// <summary>
        /// Returns the form created by Run, or null before Run is called.
        /// </summary>
        public object GetProgressForm { get { return _progressForm; } }

        public string ProgressTitle { get; set; }

        /// <summary>
        /// When true, DoWork skips theme and input-folder copying and only writes the stylesheets.
        /// </summary>
        public bool OnlyMakeStyles { get; internal set; }

        /// <summary>
        /// Extra CSS placed after the theme and before the user styles. Nothing is added when it is
        /// empty or null.
        /// </summary>
        public string RichTextClasses { get; internal set; }

        /// <summary>
        /// Run must come before the work, since DoWork, CreateSiteCssFile and
        /// CopyInputFolderContent all write to the form created here.
        /// </summary>
        public void Run()
        {
            // Show progress window
            _progressForm = new CalnoVia.Windows.FormProgress(_owner, _pc.GetName("ui.button-cancel"))
            {
                TaskDescription = "making CSS",
                Title = CalnoVia.Utility.ApplicationInformation.ApplicationName + " " + ProgressTitle,
                Message = _pc.GetName("ui.making-css"),
            };
            _progressForm.ShowAndStart(this);
        }

        public void DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Kept in a field because CreateSiteCssFile writes gs-site.css there. The folder is
            // created first so that write does not meet a missing directory.
            stylesFolderPath = _pc.Paths.OutputFolder(GedSitePaths.StylesFolderName);
            Directory.CreateDirectory(this.stylesFolderPath);

            if (!this.OnlyMakeStyles)
            {
                this.CopyThemeFiles(worker);
                this.CopyInputFolderContent(worker, e);
            }

            CreateSiteCssFile(worker);
            CopyDynamicPedigreeCss();
        }

        /// <summary>
        /// Appends every section to one builder and reports progress from 20 to 100 in steps of
        /// ten. The file is written only at the end, so an exception in any section leaves no new
        /// gs-site.css.
        /// </summary>
        private void CreateSiteCssFile(BackgroundWorker worker)
        {
            // The copy steps changed the form's message when OnlyMakeStyles is false, so it is set
            // back here.
            if (!this.OnlyMakeStyles)
            {
                _progressForm.Message = _pc.GetName("ui.making-css");
            }

            StringBuilder sb = new StringBuilder(128000);
            // Created fresh on each run. Every compile step below uses it, so it must exist before
            // the first style file is added.
            gedSiteCss = new GedSiteCss(_pc);

            AddBaseStyles(sb);
            worker.ReportProgress(20);

            log.Info("Making layout CSS");
            MakeLayoutCss(sb);
            worker.ReportProgress(30);

            log.Info("Making system CSS");
            MakeSystemCss(sb);
            worker.ReportProgress(40);

            log.Info("Making system CSS");
            this.AddStyleFiles(sb, new[] { "card-list.css" });
            worker.ReportProgress(50);

            log.Info("Adding Person Entry CSS");
            MakePersonEntryCss(sb);
            worker.ReportProgress(60);

            log.Info("Adding format CSS");
            this.AddFormatCss(sb);
            worker.ReportProgress(70);

            log.Info("Making Theme CSS");
            this._siteTheme.MakeCss(sb, this.gedSiteCss);
            worker.ReportProgress(80);

            // Placed after the theme CSS, so these classes can override theme rules of equal
            // specificity and can in turn be overridden by user styles.
            if (!String.IsNullOrEmpty(RichTextClasses))
            {
                sb.AppendLine().AppendLine("/* RichText Classes */");
                sb.Append(RichTextClasses);
            }

            log.Info("Making User Styles");
            MakeUserStyles(sb);
            worker.ReportProgress(90);

            AddFinalStyles(sb);
            worker.ReportProgress(100);

            CalnoVia.Utility.FileUtility.WriteAllText(Path.Combine(this.stylesFolderPath, "gs-site.css"), sb);
        }

        /// <summary>
        /// Compiles the CSS file named after the format.format property. If no such file exists,
        /// the section is left out without error.
        /// </summary>
        private void AddFormatCss(StringBuilder sb)
        {
            string cssFile = _pc.File.GetValueString("format.format") + ".css";
            string formatFilePath = Format.GetFormatFilePath(_pc, cssFile);
            if (File.Exists(formatFilePath))
            {
                string css = File.ReadAllText(formatFilePath);
                string output = this.gedSiteCss.Compile(css, formatFilePath);
                sb.Append("/* " + cssFile + " */").AppendLine();
                sb.AppendLine(output);
            }
        }

        public void CopyThemeFiles(BackgroundWorker worker)
        {
            log.Info("Copying Theme files");
            this._siteTheme.CopyFiles();

            worker.ReportProgress(20);
        }

        private void CopyInputFolderContent(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this._progressForm.Message = this._pc.GetName("ui.copying-input-folder-contents");
            UserContentCopierAsync copier = new UserContentCopierAsync(this._pc);
            copier.DoWork(worker, e);
        }

        private void AddBaseStyles(StringBuilder sb)
        {
            this.AddStyleFiles(sb, new[] { "magnific-popup.css", "base.css", "family-explorer.css" });
        }

        private void AddFinalStyles(StringBuilder sb)
        {
            sb.AppendLine("/* Final styles */");
            this.AddStyleFiles(sb, new[] { "final.css" });
        }

        /// <summary>
        /// Reads each named file from the CSS folder beside the application, compiles it and
        /// appends it. A line break is written first when the compiled text does not end with one.
        /// A failure is logged with the file name and rethrown, which ends the whole run.
        /// </summary>
        private void AddStyleFiles(StringBuilder sb, string[] files)
        {
            foreach (string cssFileName in files)
            {
                try
                {
                    string filePath = Path.Combine(CalnoVia.Utility.ApplicationInformation.RtPath.BaseDirectory, "CSS", cssFileName);
                    string css = File.ReadAllText(filePath);
                    string output = this.gedSiteCss.Compile(css, cssFileName);

                    if (!output.EndsWith(Environment.NewLine))
                    {
                        sb.AppendLine();
                    }
                    sb.Append(output);
                }
                catch (Exception ex)
                {
                    log.Error("Error compiling {0}: {1}", cssFileName, ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Emits one layout block per page-set key, in PageSets.PageSetKeys order. _layouts must
        /// hold an entry for every key.
        /// </summary>
        private void MakeLayoutCss(StringBuilder sb)
        {
            sb.AppendLine("/* Layouts */");
            foreach (string key in PageSets.PageSetKeys)
            {
                this._layouts[key].EmitLayoutCss(sb);
                sb.AppendLine();
            }
        }

        private void MakePersonEntryCss(StringBuilder sb)
        {
            sb.AppendLine("/* Person Entries */");
            PersonEntryCss pec = new PersonEntryCss(_pc);
            pec.MakeCss(sb);
        }

        /// <summary>
        /// Only definition groups whose Class is css are emitted, each through an emitter given the
        /// output styles folder.
        /// </summary>
        private void MakeSystemCss(StringBuilder sb)
        {
            var groups = _pc.Definitions.Groups;
            CalnoVia.Properties.GroupEmitCss groupEmitCss = new CalnoVia.Properties.GroupEmitCss(_pc.Paths.OutputFolder(GedSitePaths.StylesFolderName));

            sb.AppendLine("/* System */");
            foreach (var kvp in groups)
            {
                if (kvp.Value.Class == "css")
                {
                    groupEmitCss.Emit(sb, kvp.Value, this._pc);
                }
            }
        }

        /// <summary>
        /// The User Styles header is written only when a user-styles element exists. The maker then
        /// adds just the enabled styles under it.
        /// </summary>
        private void MakeUserStyles(StringBuilder sb)
        {
            UserStylesMaker maker = new UserStylesMaker(_pc);
            XmlElement userStylesElement = _pc.File.GetValueElement("user-styles");
            if (userStylesElement != null)
            {
                sb.AppendLine("/* User Styles */");
                maker.EmitStyles(sb, userStylesElement);
            }
        }

        /// <summary>
        /// Copied as its own file into the styles folder rather than merged into gs-site.css.
        /// </summary>
        private void CopyDynamicPedigreeCss()
        {
            FileCopier fc = new FileCopier(_pc);
            string cssFilePath = Path.Combine(CalnoVia.Utility.ApplicationInformation.RtPath.BaseDirectory, GedSitePaths.CSSFolderName, "dynamic-pedigree.css");

            fc.CopyAndReturnRelativePath(cssFilePath, GedSitePaths.StylesFolderName, true);
        }

        /// <summary>
        /// Forwards the worker's result with this task as sender, so handlers receive the
        /// completion arguments unchanged.
        /// </summary>
        public void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.WorkCompleted?.Invoke(this, e);
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Disposes the progress form at most once, guarded by disposedValue.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    this._progressForm?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private readonly CalnoVia.Properties.PropertiesContext _pc;
        private readonly Control _owner;
        private readonly Layouts _layouts;
        private readonly CssPropertySet _siteTheme;
        private CalnoVia.Windows.FormProgress _progressForm;
        private string stylesFolderPath;
        private GedSiteCss gedSiteCss;
    }

}
