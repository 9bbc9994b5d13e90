using CalnoVia.Properties;
using CalnoVia.TMG;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// The TMG part of loading the data file: a TMG project is loaded by <see cref="TmgLoaderAsync"/>.
    /// </summary>
    public partial class FormMain
    {
        partial void CreateTmgLoader(PropertiesContext pc, string filePath, ref IFormProgressTask? loader)
        {
            int dsid = pc.File.GetValueInt("database.dataset");
            loader = new TmgLoaderAsync(this, filePath, dsid, pc) { PrinterCodes = new HtmlPrinterCodes() };
        }
    }
}
