using System.ComponentModel;
using System.Windows.Forms;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// The make part of the main window: File > Make Site wipes and recreates the output folder,
    /// builds the site with this window as owner, then runs the post-make command when
    /// "post-make-command.enabled" is set; File > Make CSS builds only the style sheet. Started
    /// with -m the program makes the site of its file once the data is loaded, with -mx it then
    /// exits (exit code 1 when the site was not made).
    /// </summary>
    public partial class FormMain
    {
        private ToolStripMenuItem? _menuFileMakeSite;
        private ToolStripMenuItem? _menuFileMakeCss;
        private ToolStripMenuItem? _menuFileMakeUserPages;
        private SiteMakerAsync? _siteMaker;
        private StyleMakerAsync? _styleMaker;

        /// <summary>
        /// When off, only the main user page is made, which makes a trial build quicker.
        /// </summary>
        private bool _makeUserPages = true;

        /// <summary>
        /// The last data load ended with the data loaded; a make refuses otherwise, as -mx does,
        /// since it would build an empty site over the old one.
        /// </summary>
        private bool _dataLoaded;

        private void InitializeMakeMenu()
        {
            _menuFileMakeSite = new ToolStripMenuItem(GetName("ui.menu-file-make-site"), null, (s, e) => MakeSite(), Keys.F5) { Name = "menuFileMakeSite" };
            _menuFileMakeCss = new ToolStripMenuItem(GetName("ui.menu-file-make-css"), null, (s, e) => MakeCss()) { Name = "menuFileMakeCss" };
            _menuFileMakeUserPages = new ToolStripMenuItem(GetName("ui.make-user-pages-on"), null, (s, e) => ToggleMakeUserPages()) { Name = "menuFileMakeUserPages" };

            // The make commands go in a group of their own before the File menu's last separator.
            int separator = MenuFile.DropDownItems.IndexOf(MenuFile.DropDownItems.OfType<ToolStripSeparator>().LastOrDefault());
            int index = separator < 0 ? MenuFile.DropDownItems.Count : separator;
            MenuFile.DropDownItems.Insert(index, new ToolStripSeparator());
            MenuFile.DropDownItems.Insert(index + 1, _menuFileMakeSite);
            MenuFile.DropDownItems.Insert(index + 2, _menuFileMakeCss);
            MenuFile.DropDownItems.Insert(index + 3, _menuFileMakeUserPages);
            MenuFile.DropDownOpening += (s, e) => UpdateMakeMenu();
            UpdateMakeMenu();
        }

        private void UpdateMakeMenu()
        {
            bool canMake = PropertiesContext != null && !IsDataLoading && _siteMaker == null && _styleMaker == null;
            _menuFileMakeSite!.Enabled = canMake;
            _menuFileMakeCss!.Enabled = canMake;
            _menuFileMakeUserPages!.Text = GetName(_makeUserPages ? "ui.make-user-pages-on" : "ui.make-user-pages-off");
        }

        private void ToggleMakeUserPages()
        {
            _makeUserPages = !_makeUserPages;
            UpdateMakeMenu();
        }

        /// <summary>
        /// -m and -mx: the site is made once the data of the command line's file is loaded.
        /// </summary>
        private void FormMain_Make_DataLoaded(object? sender, RunWorkerCompletedEventArgs e)
        {
            _dataLoaded = e.Error == null && !e.Cancelled;
            if (!_startup.MakePending)
                return;
            _startup.MakePending = false;

            if (e.Error == null && !e.Cancelled)
            {
                BeginInvoke(new Action(MakeSite));
            }
            else
            {
                ExitIfPending(false);
            }
        }

        private void MakeSite()
        {
            var pc = PropertiesContext;
            if (pc == null || IsDataLoading || _siteMaker != null)
            {
                ExitIfPending(false);
                return;
            }
            if (!_dataLoaded)
            {
                log.Error("The site was not made: no data file is loaded");
                ShowMakeMessage(MessageBoxIcon.Error, GetName("ui.error-data-not-loaded"));
                return;
            }

            try
            {
                if (!OutputFolderManager.MakeOutputFolders(pc))
                {
                    ShowMakeMessage(MessageBoxIcon.Warning, string.Format(GetName("ui.warn-cannot-delete-output-folder"), pc.Paths.OutputFolder()));
                }
                _siteMaker = new SiteMakerAsync(this, pc, _makeUserPages);
            }
            catch (Exception ex)
            {
                log.Error("Making the site failed: {0}", ex);
                _siteMaker?.Dispose();
                _siteMaker = null;
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-making-site"), ex.Message));
                ExitIfPending(false);
                return;
            }

            _siteMaker.WorkCompleted += SiteMaker_WorkCompleted;
            _siteMaker.Run();
        }

        private void SiteMaker_WorkCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            var pc = PropertiesContext!;
            bool made = false;
            if (e.Cancelled)
            {
                log.Info("Making the site was canceled");
                ShowMakeMessage(MessageBoxIcon.Information, GetName("ui.make-site-canceled"));
            }
            else if (e.Error != null)
            {
                log.Error("Making the site failed: {0}", e.Error);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-making-site"), e.Error.Message));
            }
            else
            {
                log.Info("Site made in {0}", pc.Paths.OutputFolder());
                made = true;
                if (pc.File.GetValueBoolean("post-make-command.enabled", false))
                {
                    PostMakeCommandRunNowHandler.RunNow(pc, pc.ParentElement);
                }
            }

            _siteMaker?.Dispose();
            _siteMaker = null;
            ExitIfPending(made);
        }

        private void MakeCss()
        {
            if (PropertiesContext == null || _styleMaker != null)
                return;

            try
            {
                // The theme's values are loaded into a copy, so they do not enter the user's file.
                var pc = PropertiesContext.ShallowCopy();
                pc.File = pc.File.Clone();
                var theme = new GedSiteTheme(pc);
                theme.Load(false);
                _styleMaker = new StyleMakerAsync(this, pc, new Layouts(pc), theme)
                {
                    ProgressTitle = GetName("ui.make-styles-progress-title"),
                };
            }
            catch (Exception ex)
            {
                log.Error("Making the CSS failed: {0}", ex);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-making-styles"), ex.Message));
                return;
            }

            _styleMaker.WorkCompleted += StyleMaker_WorkCompleted;
            _styleMaker.Run();
        }

        private void StyleMaker_WorkCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                log.Error("Making the CSS failed: {0}", e.Error);
                ShowMakeMessage(MessageBoxIcon.Error, string.Format(GetName("ui.error-making-styles"), e.Error.Message));
            }
            _styleMaker?.Dispose();
            _styleMaker = null;
        }

        /// <summary>
        /// Messages are shown only when the program does not run unattended (-mx), so nothing waits
        /// for a click; the callers log them.
        /// </summary>
        private void ShowMakeMessage(MessageBoxIcon icon, string message)
        {
            if (_startup.ExitPending)
                return;
            Messenger.ShowMsg(this, icon, message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
        }

        private void ExitIfPending(bool made)
        {
            // ExitPending stays set, so closing asks nothing and shows no message.
            if (!_startup.ExitPending)
                return;
            Environment.ExitCode = made ? 0 : 1;
            log.Info("Exiting the unattended run (exit code {0})", Environment.ExitCode);
            BeginInvoke(new Action(Close));
        }
    }
}
