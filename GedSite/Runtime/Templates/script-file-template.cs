// Wraps a script file (Scripts\Head, Header, Content, Footer, Compiler, the place page): the file
// holds class members and must define "public void EmitHtml()".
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
/*ScriptCode*/
    }
}
