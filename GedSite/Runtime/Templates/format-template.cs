// Wraps a format script (a child-list format such as Narration.cs): the file holds the members of
// a GedSite.Format subclass.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.Scripts
{
    public class ScriptClassName : GedSite.Format
    {
/*ScriptCode*/
    }
}
