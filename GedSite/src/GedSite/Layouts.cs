/*
 * Loads one layout per page-set key: each Layout resolves the inherited "layout" property to a
 * folder under Layouts. It reads that folder's layout.htm as script text when it is constructed,
 * and runs the layout's CSS script only when EmitLayoutCss is called. Layouts builds every entry
 * up front from PageSets.PageSetKeys, and its indexer looks entries up by the full page-set key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite
{
   public sealed class Layout
   {
      const string kLayoutPropertyName = "layout";
      const string kLayoutFolderName = "Layouts";
      const string kLayoutHtmlScriptName = "layout.htm";
      const string kLayoutCssScriptName = "layout.cs";

      #pragma warning disable CS8618
      public string CssClass { get; set; }
      public string GroupKey { get; set; }
      public CalnoVia.Scripting.MixedContent LayoutHtmlScript { get; private set; }
      public string Name { get; private set; }
      #pragma warning restore CS8618

      readonly string _layoutName;
      readonly CalnoVia.Properties.PropertiesContext _pc;

      readonly Scripting.ScriptSite _scriptSite;

      public Layout(CalnoVia.Properties.PropertiesContext propertiesContext, string pageSetKey)
      {
         _pc = propertiesContext;
         // One non-XHTML script site per layout, reused by every EmitLayoutCss call.
         _scriptSite = new Scripting.ScriptSite(propertiesContext, isXHtml: false, null);

         // Assumes pageSetKey starts with the page-set prefix; a shorter key makes Substring
         // throw.
         Name = pageSetKey.Substring(PageSets.kPageSetKeyPrefix.Length);
         GroupKey = pageSetKey;
         // CssClass uses the full key, not Name, so it keeps the prefix text.
         CssClass = @"gs-" + GroupKey;
         // A page set with no "layout" value of its own or inherited gets "pageset-default".
         _layoutName = _pc.File.GetInheritedValue(kLayoutPropertyName, pageSetKey, "pageset-default");
         // The HTML file is read here, so a missing file fails construction rather than page
         // output.
         LayoutHtmlScript = LoadLayoutHtmlScript();
      }

      private CalnoVia.Scripting.MixedContent LoadLayoutHtmlScript()
      {
         string path = GetLayoutHtmlPath();
         log.Info(@"PageSet={0} Layout={1} HTML={2}", Name, _layoutName, path);
         return new CalnoVia.Scripting.MixedContent(System.IO.File.ReadAllText(path), @"Layout text");
      }

      private string GetLayoutHtmlPath()
      {
         var folders = _pc.FolderSet.NewFolderSetForSubFolder(kLayoutFolderName, false);
         string path = System.IO.Path.Combine(folders.GetSubFolder(_layoutName), kLayoutHtmlScriptName);
         // If the named layout folder has no layout.htm, the shared one in the Layouts folder is
         // used instead.
         if (!System.IO.File.Exists(path))
         {
            path = folders.GetFilePath(kLayoutHtmlScriptName);
         }
         return path;
      }

      private string GetLayoutCssScriptPath()
      {
         string folder = _pc.FolderSet.NewFolderSetForSubFolder(kLayoutFolderName, false).GetSubFolder(_layoutName);
         // Unlike the HTML lookup there is no fallback: a layout needs its own folder for the CSS
         // script.
         if (folder.IsNullOrEmpty())
         {
            throw new ArgumentException(@"Invalid Layout '" + _layoutName + @"': Folder not found");
         }
         return System.IO.Path.Combine(folder, kLayoutCssScriptName);
      }

      public void EmitLayoutCss(StringBuilder sb)
      {
         var css = new CalnoVia.Properties.CssBuilder(_pc, sb)
         {
            SelectorPrefix = @"body." + CssClass + " "
         };
         css.Comment(Name + @": " + _layoutName);
         var prepareWithTemplate = new CalnoVia.Scripting.PrepareWithTemplate(_pc.FolderSet, @"Templates\layout-template.cs");
         ScriptLibrary.IScriptLayout script = Scripting.ScriptManager.GetLayoutScript(GetLayoutCssScriptPath(), prepareWithTemplate);
         Scripting.ScriptManager.ApplyContext(script, new Scripting.ScriptContext(_scriptSite, pageScript: null, css));
         script.CssClass = CssClass;
         script.EmitCss();
         // Checked after emission, because only the full script run shows whether every selector
         // opened was closed.
         if (!css.SelectorOpenCloseIsBalanced)
         {
            throw new ArgumentException(@"Selectors not balanced in " + GetLayoutCssScriptPath());
         }
      }

      static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
   }

   public class Layouts
   {
      readonly Dictionary<string, Layout> layouts = new(12);

      public Layouts(CalnoVia.Properties.PropertiesContext propertiesContext)
      {
         foreach (string name in PageSets.PageSetKeys)
         {
            layouts[name] = new Layout(propertiesContext, name);
         }
      }

      public Layout this[string key]
      {
         get
         {
            // An unknown key throws KeyNotFoundException.
            return layouts[key];
         }
      }
   }
}
