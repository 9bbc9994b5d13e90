using CalnoVia.Properties;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    public partial class ScriptContext
    {
        /// <summary>
        /// The context of a layout's CSS script, which writes to a CSS builder.
        /// </summary>
        public ScriptContext(IScriptSite site, IScriptPage pageScript, CssBuilder css)
        {
            Site = site;
            Page = pageScript;
            Css = css;
        }

        public CssBuilder Css { get; }
    }

    public abstract partial class ScriptBase
    {
        public CssBuilder Css { get; private set; }

        partial void ApplyCss(ScriptContext context)
        {
            Css = context.Css;
        }
    }
}
