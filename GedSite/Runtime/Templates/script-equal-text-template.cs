// Wraps the expression of a <%= ... %> item of mixed content: its value is written to the page.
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
            Html.Append(Convert.ToString(
/*ScriptCode*/
            ));
        }
    }
}
