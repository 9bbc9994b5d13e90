using CalnoVia.VariableFormatter;

namespace GedSite
{
    /// <summary>
    /// Holds the dispatcher that formats the embedded codes of TMG source text; a site build gives
    /// it the dispatcher of the site being made.
    /// </summary>
    public sealed class TmgSourceTextHandler
    {
        public IVariableDispatcher? Dispatcher { get; set; }
    }
}
