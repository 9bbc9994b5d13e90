// Wraps the statements of a <% ... %> item of mixed content; ScriptClassName and the code marker
// are filled in by PrepareWithTemplate. Html, Page and Site come from the script's context.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalnoVia.Html;
using GedSite.ScriptLibrary;

namespace GedSite.Scripts
{
    public class ScriptClassName : GedSite.Scripting.ScriptBase, IScriptText
    {
        public void EmitHtml()
        {
/*ScriptCode*/
        }
    }
}
