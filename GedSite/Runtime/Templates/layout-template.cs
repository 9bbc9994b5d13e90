// Wraps a layout's CSS script (Layouts\<name>\layout.cs): the file holds class members and must
// define "public void EmitCss()", which writes to Css; CssClass is the page set's body class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalnoVia.Html;
using GedSite.ScriptLibrary;

namespace GedSite.Scripts
{
    public class ScriptClassName : GedSite.Scripting.ScriptBase, IScriptLayout
    {
        public string CssClass { get; set; }

/*ScriptCode*/
    }
}
