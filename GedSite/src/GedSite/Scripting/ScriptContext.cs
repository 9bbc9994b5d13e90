using CalnoVia.Html;
using CalnoVia.Properties;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// What a running script writes to and reads from: the site, the page (null where there is
    /// none) and the builder the output goes to.
    /// </summary>
    public class ScriptContext
    {
        public ScriptContext(IScriptSite site, IScriptPage pageScript, IHtmlBuilder html)
        {
            Site = site;
            Page = pageScript;
            Html = html;
        }

        /// <summary>
        /// The context of a layout's CSS script, which writes to a CSS builder.
        /// </summary>
        public ScriptContext(IScriptSite site, IScriptPage pageScript, CssBuilder css)
        {
            Site = site;
            Page = pageScript;
            Css = css;
        }

        public IScriptSite Site { get; }

        public IScriptPage Page { get; }

        public IHtmlBuilder Html { get; }

        public CssBuilder Css { get; }
    }
}
