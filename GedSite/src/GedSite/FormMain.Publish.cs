using System.ComponentModel;
using System.Windows.Forms;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using GedSite.Publish;

namespace GedSite
{
    /// <summary>
    /// The publish part of the main window: FHH > Publish checks the FTP server of the settings,
    /// asks the user, then uploads the output folder with <see cref="PublishAsync"/>, this window
    /// being its owner. The user is told how it ended.
    /// </summary>
    public partial class FormMain
    {
        private ToolStripMenuItem? _menuFhhPublish;
        private PublishAsync? _publisher;

        private void InitializePublishMenu()
        {
            _menuFhhPublish = new ToolStripMenuItem(GetName("ui.menu-fhh-publish"), null, (s, e) => PublishSite()) { Name = "menuFhhPublish" };
            var menuFhh = new ToolStripMenuItem(GetName("ui.menu-fhh")) { Name = "menuFhh" };
            menuFhh.DropDownItems.Add(_menuFhhPublish);
            menuFhh.DropDownOpening += (s, e) => _menuFhhPublish.Enabled = CanPublish;
            _menuFhhPublish.Enabled = CanPublish;
            MainMenuStrip.Items.Add(menuFhh);
        }

        /// <summary>
        /// A file is open and neither a publish nor a make of its output folder is running.
        /// </summary>
        private bool CanPublish => PropertiesContext != null && _publisher == null && _siteMaker == null && _styleMaker == null;

        private void PublishSite()
        {
            var pc = PropertiesContext;
            if (pc == null || !CanPublish)
                return;

            // The site's address is made from the FTP server's name; a server without a domain
            // has none.
            string domainFolder = PublishAsync.GetDomainFolder(pc.File.GetValueString("publish.ftp-server"), pc.File.GetValueString("publish.subfolder"));
            if (domainFolder.Length == 0)
            {
                Messenger.ShowMsg(this, MessageBoxIcon.Error, GetName("ui.error-invalid-ftp-server"), MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
                return;
            }

            string message = string.Format(GetName("ui.publish-confirm"), domainFolder);
            if (Messenger.ShowMsg(this, MessageBoxIcon.Question, message, MessageBoxButtons.YesNo, ApplicationInformation.ApplicationName) != DialogResult.Yes)
                return;

            log.Info("Publishing {0} to {1}", pc.Paths.OutputFolder(), domainFolder);
            _publisher = new PublishAsync(this, pc);
            _publisher.WorkCompleted += Publisher_WorkCompleted;
            _publisher.Run();
        }

        private void Publisher_WorkCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                log.Error("Publishing the site failed: {0}", e.Error.Message);
                string message = string.Format(GetName("ui.publish-error-publishing-site"), e.Error.Message);
                Messenger.ShowMsg(this, MessageBoxIcon.Error, message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
            }
            else
            {
                log.Info("Site published");
                string message = string.Format(GetName("ui.async-complete-success"), GetName("ui.publish-progress-title"));
                Messenger.ShowMsg(this, MessageBoxIcon.Information, message, MessageBoxButtons.OK, ApplicationInformation.ApplicationName);
            }

            _publisher?.Dispose();
            _publisher = null;
        }
    }
}
