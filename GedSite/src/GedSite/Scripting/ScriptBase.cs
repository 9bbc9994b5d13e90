using CalnoVia.Html;
using CalnoVia.Properties;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// Base of the classes the script templates make: gives the script the site, the page and the
    /// builder of the context it runs in.
    /// </summary>
    public abstract class ScriptBase
    {
        public IScriptSite Site { get; private set; }

        public IScriptPage Page { get; private set; }

        public HtmlBuilder Html { get; private set; }

        public CssBuilder Css { get; private set; }

        /// <summary>
        /// Sets the script's site, page and builders from the context.
        /// </summary>
        public virtual void ApplyContext(ScriptContext context)
        {
            Site = context.Site;
            Page = context.Page;
            Html = context.Html as HtmlBuilder;
            Css = context.Css;
        }
    }
}
