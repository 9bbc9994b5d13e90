using CalnoVia.Html;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// Base of the classes the script templates make: gives the script the site, the page and the
    /// builder of the context it runs in.
    /// </summary>
    public abstract partial class ScriptBase
    {
        public IScriptSite Site { get; private set; }

        public IScriptPage Page { get; private set; }

        public HtmlBuilder Html { get; private set; }

        /// <summary>
        /// Sets the script's site, page and builder from the context.
        /// </summary>
        public virtual void ApplyContext(ScriptContext context)
        {
            Site = context.Site;
            Page = context.Page;
            Html = context.Html as HtmlBuilder;
            ApplyCss(context);
        }

        /// <summary>
        /// Sets the script's CSS builder from the context.
        /// </summary>
        partial void ApplyCss(ScriptContext context);
    }
}
