/*
 * Builds the HTML for every page in one page set from scripts and layout items named in the
 * properties file. The constructor derives the set's name and CSS class from its key, creates the
 * site script, loads its menu items and compiles the five section scripts and the menu script
 * once, so every page of the set reuses them. RenderPage appends configured static content to the
 * page, pushes a script context for that page, then walks the layout, copying literals and running
 * compiled expressions, and pops the context even on failure. EmitCredit reads its HTML builder
 * from the top of ScriptManager.Context, so FooterSection needs such a context pushed, as
 * RenderPage does.
 */
using System;
using System.Reflection;
using System.Text;

using GedSite.ScriptLibrary;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using GedSite.Scripting;
using CalnoVia.Scripting;


namespace GedSite
{
    public sealed class PageSet : IScriptPageSet
    {
        /// <summary>
        /// Group prefix for fallback values. GetInheritedValue joins it to a property name, giving
        /// for example "pageset-default.head-script", when the set's own value is "inherit".
        /// </summary>
        const string kDefaultGroupPrefix = "pageset-default.";

        /// <summary>
        /// Compiled once by InitializePageScripts in the constructor and shared by every page
        /// rendered with this set.
        /// </summary>
        IScriptText headScriptInstance;
        IScriptText headerScriptInstance;
        IScriptText contentScriptInstance;
        IScriptText footerScriptInstance;
        IScriptText compilerScriptInstance;

        readonly OutputContext _oc;
        /// <summary>
        /// Supplies the properties file, the folder set used to find scripts and templates, and
        /// localized names.
        /// </summary>
        PropertiesContext _pc;

        /// <summary>
        /// Passed as the site object of the ScriptContext that RenderPage pushes for each page.
        /// </summary>
        readonly ScriptSite _siteScript;

        public string CssClass { get; set; }
        public string GroupKey { get; set; }
        public string Name { get; private set; }
        public IScriptMenu Menu { get; set; }

        #region IScriptPageContainer members

        /// <summary>
        /// Each section method applies the ScriptManager context to its shared precompiled script
        /// before calling EmitHtml, because one script instance serves every page of the set.
        /// </summary>
        public void HeadSection()
        {
            ScriptManager.ApplyContext(headScriptInstance, null);
            headScriptInstance.EmitHtml();
        }

        public void HeaderSection()
        {
            ScriptManager.ApplyContext(headerScriptInstance, null);
            headerScriptInstance.EmitHtml();
        }

        public void ContentSection()
        {
            ScriptManager.ApplyContext(contentScriptInstance, null);
            contentScriptInstance.EmitHtml();
        }

        /// <summary>
        /// The credit line is appended after whatever the footer script emits.
        /// </summary>
        public void FooterSection()
        {
            ScriptManager.ApplyContext(footerScriptInstance, null);
            footerScriptInstance.EmitHtml();
            EmitCredit();
        }

        public void Compiler()
        {
            ScriptManager.ApplyContext(compilerScriptInstance, null);
            compilerScriptInstance.EmitHtml();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// pageSetKey must begin with PageSets.kPageSetKeyPrefix, or at least be as long, since
        /// Substring would throw otherwise. A key made of that prefix followed by "people" gives
        /// Name "people", while GroupKey keeps the whole key and CssClass is "gs-" plus the whole
        /// key.
        /// </summary>
        public PageSet(OutputContext outputContext, PropertiesContext context, string pageSetKey, Layout layout)
        {
            _oc = outputContext;
            _pc = context;
            Name = pageSetKey.Substring(PageSets.kPageSetKeyPrefix.Length);
            GroupKey = pageSetKey;
            CssClass = "gs-" + GroupKey;

            Layout = layout;

            _siteScript = new ScriptSite(_pc, outputContext.IsXHtml, outputContext);
            _siteScript.LoadMenuItems(outputContext);

            // Any script that fails to load surfaces here as an InvalidOperationException, so no
            // PageSet is built with missing sections.
            InitializePageScripts();
        }

        #endregion

        #region Rendering methods

        public Layout Layout { get; private set; }

        /// <summary>
        /// Static content is added and JavaScript finalized before any layout item runs, so layout
        /// scripts see the page's extra values already in place.
        /// </summary>
        public void RenderPage(Page page)
        {
            AddStaticContentToPage(page);

            page.FinalizeJavascript();
            // Plain expressions and equal expressions are prepared with different templates. Both
            // preparers are created once per page and shared by all layout items.
            PrepareWithTemplate headerPreparer = new PrepareWithTemplate(_pc.FolderSet, @"Templates\script-text-template.cs");
            PrepareWithTemplate equalHeaderPreparer = new PrepareWithTemplate(_pc.FolderSet, @"Templates\script-equal-text-template.cs");

            try
            {
                // The pushed context carries the site script, the page and its HTML, which the
                // section methods, the menu and EmitCredit read. The finally block pops it even
                // when an item throws, so the stack stays balanced for the next page.
                ScriptManager.Context.Push(
                    new ScriptContext(
                    _siteScript,
                    page,
                    page.Html));
                ScriptManager.ApplyContext(Menu, null);

                foreach (IMixedContentItem item in Layout.LayoutHtmlScript)
                {
                    if (item.ItemType == MixedContentItemType.StringLiteral)
                    {
                        item.AppendToStringBuilder(page.Html.StringBuilder);
                    }
                    else if (item.ItemType == MixedContentItemType.Expression)
                    {
                        RenderScriptItem(item, headerPreparer);
                    }
                    else if (item.ItemType == MixedContentItemType.EqualExpression)
                    {
                        RenderScriptItem(item, equalHeaderPreparer);
                    }
                    else
                    {
                        // An unknown item type stops rendering of the page. The finally block
                        // still pops the context.
                        throw new NotImplementedException(
                            string.Format("Unrecognized MixedContentItemType '{0}'", item.ItemType));
                    }
                }
            }
            finally
            {
                ScriptManager.Context.Pop();
            }
        }

        /// <summary>
        /// Gets a compiled script for the item's text from ScriptManager under the item's name,
        /// applies the context and emits. Only EmitHtml failures are wrapped with the script text,
        /// so errors from GetTextScript reach the caller unchanged.
        /// </summary>
        private static void RenderScriptItem(IMixedContentItem item, PrepareWithTemplate preparer)
        {
            string contentText = item.ToString();
            IScriptText script = ScriptManager.GetTextScript(contentText, preparer, item.Name);
            ScriptManager.ApplyContext(script, null);

            try
            {
                script.EmitHtml();
            }

            catch (Exception e)
            {
                throw new Exception(
                    string.Format(
                    "Error calling text script '{0}' ({1})",
                    contentText,
                    e.Message),
                e);
            }
        }

        #endregion

        #region Page script methods

        /// <summary>
        /// Each property names a file without extension, looked up in the matching Scripts
        /// subfolder. The menu script goes into Menu rather than a field.
        /// </summary>
        private void InitializePageScripts()
        {
            headScriptInstance = GetPageScript(@"Scripts\Head", "head-script");
            headerScriptInstance = GetPageScript(@"Scripts\Header", "header-script");
            contentScriptInstance = GetPageScript(@"Scripts\Content", "content-script");
            footerScriptInstance = GetPageScript(@"Scripts\Footer", "footer-script");
            compilerScriptInstance = GetPageScript(@"Scripts\Compiler", "compiler-script");

            GetMenuScript(@"Scripts\Menu");
        }

        /// <summary>
        /// Example: if "&lt;GroupKey&gt;.head-script" is "inherit" and
        /// "pageset-default.head-script" is "standard", this loads "standard.cs" found under
        /// Scripts\Head. Any failure is rethrown naming the property and page set.
        /// </summary>
        private IScriptText GetPageScript(string parentFolder, string scriptProperty)
        {
            try
            {
                PrepareWithTemplate headerPreparer = new PrepareWithTemplate(_pc.FolderSet, @"Templates\script-file-template.cs");
                string filePath = GetPageScriptPath(parentFolder, GetInheritedValue(scriptProperty) + ".cs");
                log.Info("PageSet {0} {1}", Name, filePath);

                return ScriptManager.GetTextFileScript(filePath, headerPreparer);
            }

            catch (Exception e)
            {
                throw new InvalidOperationException("Error getting " + scriptProperty + " for " + Name + ": " + e.Message, e);
            }
        }

        /// <summary>
        /// Resolves fileName through a folder set for the given subfolder of the properties
        /// context's folders.
        /// </summary>
        private string GetPageScriptPath(string parentFolder, string fileName)
        {
            FolderSet fs = _pc.FolderSet.NewFolderSetForSubFolder(parentFolder, false);
            return fs.GetFilePath(fileName);
        }

        /// <summary>
        /// Same lookup as GetPageScript but uses the menu template and stores the result in Menu,
        /// which RenderPage then applies once per page.
        /// </summary>
        private void GetMenuScript(string parentFolder)
        {
            try
            {
                PrepareWithTemplate menuPreparer = new PrepareWithTemplate(_pc.FolderSet, @"Templates\menu-template.cs");
                string filePath = GetPageScriptPath(parentFolder, GetInheritedValue("menu-script") + ".cs");
                log.Info("PageSet {0} {1}", Name, filePath);

                Menu = ScriptManager.GetMenuScript(filePath, menuPreparer);
            }

            catch (Exception e)
            {
                throw new InvalidOperationException("Error getting menu-script for " + Name + ": " + e.Message, e);
            }
        }

        /// <summary>
        /// The "inherit" check ignores case and is applied only once, so a default value is
        /// returned as is even if it also reads "inherit".
        /// </summary>
        private string GetInheritedValue(string propertyName)
        {
            string value = _pc.File.GetValueString(GroupKey + "." + propertyName);

			if (string.Equals(value, "inherit", StringComparison.OrdinalIgnoreCase))
            {
                value = _pc.File.GetValueString(kDefaultGroupPrefix + propertyName);
            }

            return value;
        }

		#endregion

		#region Exported values

		/// <summary>
		/// Each value is appended with +=, so it adds to whatever the page already holds for that
		/// slot.
		/// </summary>
		private void AddStaticContentToPage(Page page)
		{
			page.ExtraContent	+= GetStaticContent("extra-content");
			page.ExtraCss		+= GetStaticContent("extra-css");
			page.ExtraExtra		+= GetStaticContent("extra-section");
			page.ExtraFooter	+= GetStaticContent("extra-footer");
			page.ExtraHead		+= GetStaticContent("extra-head");
			page.ExtraHeader	+= GetStaticContent("extra-header");
			page.ExtraJavaScript += GetStaticContent("extra-javascript");
			page.ExtraSideBar	+= GetStaticContent("extra-sidebar");
		}

        /// <summary>
        /// A set other than the default uses its own value only when its "override-" flag for that
        /// subKey is exactly "1". Otherwise the value comes from "pageset-default". Example: for
        /// subKey "extra-css", a set whose override flag is unset gets the default set's CSS. The
        /// chosen value then has its text codes resolved by the output context.
        /// </summary>
        private string GetStaticContent(string subKey)
        {
			string key = GroupKey;

            if (!key.Equals("pageset-default", StringComparison.OrdinalIgnoreCase))
            {
                if (!_pc.File.GetValueString(PropertyKey.Combine(key, "override-", subKey)).Equals("1"))
                {
                    key = "pageset-default";
                }
            }

			string value = _pc.File.GetValueString(PropertyKey.Combine(key, subKey));
			return _oc.ResolveTextCodes(value);
        }

		#endregion

        /// <summary>
        /// Writes a div with class "gs-credit" holding the localized "program.credit" format filled
        /// with a program link and short version. When the theme supplies its own credit, that
        /// follows after a bar padded with non-breaking spaces. The builder comes from the top
        /// script context through an as cast.
        /// </summary>
        private void EmitCredit()
        {
            HtmlBuilder hb = ScriptManager.Context.Peek().Html as HtmlBuilder;

            string link = @"<a href=""https://gedsite.example"">GedSite</a> v" + ProgramVersion.ShortVersionString();
            string format = _pc.GetName("program.credit");
            string credit2 = _pc.File.GetValueString("theme-credit.credit");

            hb.TagOpenStart("div").AttributeClass("gs-credit".AsSpan()).TagOpenEnd();
            hb.AppendFormat(format, "Alex Sample's " + link);
            if (!string.IsNullOrEmpty(credit2))
            {
                hb.Append(" &#160;|&#160; ").Append(credit2);
            }
            hb.TagClose();
        }

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
	}
}
