using System.Windows.Forms;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// The tool menus of the main window: the wizards that add items to the settings and Help > About.
    /// The publish menu of FormMain.Publish.cs is added with them.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// The definitions group whose members are the wizards, in menu order.
        /// </summary>
        private const string kWizardsGroupKey = "menu-wizards";


        private void InitializeToolsMenus()
        {
            var menuWizards = new ToolStripMenuItem(GetName("ui.menu-wizards")) { Name = "menuWizards" };
            foreach (var wizard in GetDefinitions().GetGroup(kWizardsGroupKey).Members)
            {
                string key = wizard.Key;
                menuWizards.DropDownItems.Add(new ToolStripMenuItem(wizard.Name, null, (s, e) => LaunchWizard(key)) { Name = "menu-" + key });
            }
            menuWizards.DropDownOpening += (s, e) => EnableItems(menuWizards, PropertiesContext != null);
            EnableItems(menuWizards, false);

            var menuHelp = new ToolStripMenuItem(GetName("ui.menu-help")) { Name = "menuHelp" };
            menuHelp.DropDownItems.Add(new ToolStripMenuItem(GetName("ui.menu-help-about"), null, (s, e) => ShowAbout()) { Name = "menuHelpAbout" });

            MainMenuStrip.Items.Add(menuWizards);
            InitializePublishMenu();
            MainMenuStrip.Items.Add(menuHelp);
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
