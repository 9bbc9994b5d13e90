// Wraps a menu script (Scripts\Menu): the file holds class members and must define
// "public void SideMenu()"; Site.GetMenuItems(Page, location) gives the items of a location.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalnoVia.Html;
using GedSite.ScriptLibrary;

namespace GedSite.Scripts
{
    public class ScriptClassName : GedSite.Scripting.ScriptBase, IScriptMenu
    {
/*ScriptCode*/
    }
}
