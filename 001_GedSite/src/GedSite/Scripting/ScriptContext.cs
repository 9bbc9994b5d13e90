using CalnoVia.Html;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// What a running script writes to and reads from: the site, the page (null where there is
    /// none) and the builder the output goes to.
    /// </summary>
    public partial class ScriptContext
    {
        public ScriptContext(IScriptSite site, IScriptPage pageScript, IHtmlBuilder html)
        {
            Site = site;
            Page = pageScript;
            Html = html;
        }

        public IScriptSite Site { get; }

        public IScriptPage Page { get; }

        public IHtmlBuilder Html { get; }
    }
}
