using System.Reflection;
using CalnoVia.Utility;
using CalnoVia.Windows;

namespace GedSite
{
    /// <summary>
    /// The main window. It is split into partial files, one for each group of commands; this part
    /// holds the window itself and what start-up asked for on the command line.
    /// </summary>
    public partial class FormMain : Form
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

        /// <summary>
        /// The command line: the settings file to open (Files) and whether to make the site
        /// (MakePending) and then exit (ExitPending). The make clears MakePending; ExitPending stays
        /// set until the window closes.
        /// </summary>
        private readonly Startup _startup;

        public FormMain()
        {
            InitializeComponent();
            Text = ApplicationInformation.ApplicationName;

            _startup = new Startup();
            InitializeMenus();
            log.Info("Main window created");
        }

        /// <summary>
        /// The main menu in its order (File with its reload and make commands, Edit, Wizards, Publish,
        /// Help) and the status bar; then the handlers that open the command line's file when the
        /// window is shown, load the data of each opened file and make the site once it is loaded.
        /// </summary>
        private void InitializeMenus()
        {
            InitializeFileMenu();
            InitializeReloadMenu();
            InitializeMakeMenu();
            InitializeToolsMenus();

            propertiesControl.PropertyValueChanged += (_, _) => UpdateFileTitle();
            Shown += FormMain_File_Shown;
            FormClosing += FormMain_File_FormClosing;
            FileOpened += (s, e) => LoadDataFile();
            DataLoaded += FormMain_Make_DataLoaded;
        }

        /// <summary>
        /// The handler of TMG source text shown in this window, or null when none is shown.
        /// </summary>
        public TmgSourceTextHandler? TmgSourceTextHandler { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Program closes the splash from the Load event; the splash runs on its own thread and
            // may not have its window yet.
            FormSplash.WaitUntilCreated(TimeSpan.FromSeconds(10));

            // The window opens where the user left it.
            var settings = Properties.Settings.Default;
            if (settings.form_main_placement.Length > 0)
            {
                WindowPlacement.SetPlacement(Handle, settings.form_main_placement);
                WindowVisible.EnsureVisible(this, 50, 50);
            }

            propertiesControl.SplitterDistance = settings.form_main_splitter;
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            var settings = Properties.Settings.Default;
            settings.form_main_placement = WindowPlacement.GetPlacement(Handle);
            settings.form_main_splitter = propertiesControl.SplitterDistance;
            try
            {
                settings.Save();
            }
            catch (Exception ex)
            {
                log.Error("Saving the user settings failed: {0}", ex.Message);
            }

            base.OnFormClosed(e);
        }
    }
}
