using System.Windows.Forms;

namespace GedSite
{
  internal static class ApplicationConfiguration
  {
    public static void Initialize()
    {
      // These calls must run before any form is created.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // High DPI is turned off, so Windows scales the forms as bitmaps.
      // net48 has no Application.SetHighDpiMode: a process whose manifest does not declare DPI
      // awareness is DPI-unaware already.
    }
  }
}
