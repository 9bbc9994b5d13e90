using System.Diagnostics;
using System.Drawing;
using System.Reflection;

namespace GedSite
{
    /// <summary>
    /// The start-up window, shown on its own thread while settings and logging are set up. It
    /// reads only the assembly, so it works before anything else is initialised.
    /// </summary>
    public partial class FormSplash : Form
    {
        private static readonly ManualResetEventSlim handleCreated = new(false);

        public FormSplash()
        {
            InitializeComponent();

            var info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            labelProduct.Text = info.ProductName;
            labelVersion.Text = "v" + ProgramVersion.ShortVersionString();
            pictureBusy.Image = Properties.Resources.busy_gs;
        }

        /// <summary>
        /// Waits until the splash window exists, at most for the timeout. Program closes the splash
        /// from FormMain.Load through Invoke, which needs the window.
        /// </summary>
        public static void WaitUntilCreated(TimeSpan timeout)
        {
            handleCreated.Wait(timeout);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            handleCreated.Set();
        }
    }
}
