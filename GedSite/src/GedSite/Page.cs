/*
 * Collects the output of one generated page: the main HTML builder, a content buffer, and named
 * HTML fragments for head, CSS, JavaScript, document-ready code, sidebar, footer and extras. It
 * also holds paging numbers, neighbouring menu items and a string property bag. The constructor
 * adds the jQuery and site script tags and the favicon. The section methods and Menu all forward
 * to PageSet, so it must be assigned before they are used. FinalizeJavascript must run before the
 * page is built, so that queued document-ready code reaches ExtraJavaScript.
 */
using GedSite.ScriptLibrary;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
namespace GedSite
{
    public sealed class Page : IScriptPage
    {
        private readonly PropertiesContext _pc;
        private readonly Dictionary<string, string> _properties;
        private readonly StringBuilder _content;
        private string _fileName;
        private IHtmlBuilder _html;
        private bool _isErrorPage;
        private bool _isMainPage;
        private int _number;
        private int _firstPageNumber;
        private int _lastPageNumber;
        private readonly OutputContext _outputContext;
        private int _previousPageNumber;
        private int _nextPageNumber;
        private IMenuItem _previousPageItem;
        private IMenuItem _nextPageItem;
        private IScriptPageSet _pageSet;
        private string _title;
        private IHtmlImage _image;
        private IScriptPlace _place;

        /// <summary>
        /// Starts the page with a fresh, empty HTML builder.
        /// </summary>
        public Page(OutputContext outputContext)
            : this(outputContext, new StringBuilder())
        { }
        //extra
        private string _extraContent = string.Empty;
        private string _extraCss = string.Empty;
        private string _extraDocumentReady = string.Empty;
        private string _extraExtra = string.Empty;
        private string _extraFooter = string.Empty;
        private string _extraHead = string.Empty;
        private string _extraHeader = string.Empty;
        private string _extraHeadJavascript = string.Empty;
        private string _extraJavaScript = string.Empty;
        private string _extraSideBar = string.Empty;

        /// <summary>
        /// The page's output is written into the given builder through Html; Content is a separate
        /// buffer.
        /// </summary>
        public Page(OutputContext outputContext, StringBuilder html)
        {
            _outputContext = outputContext;
            _pc = outputContext.PropertiesContext;
            _properties = new Dictionary<string, string>();
            _content = new StringBuilder();
            this.Html = new HtmlBuilder(html);

            // Runs after the fields above are set, because it reads _pc.
            AddBaseJavascript();
            AddBaseHead();
        }

        public string BuildInformation { [DebuggerStepThrough] get => OutputContext.BuildInformation; }
        public string BuildStamp { [DebuggerStepThrough] get => OutputContext.BuildStamp; }
        public StringBuilder Content { [DebuggerStepThrough] get => _content; }
        public string ExtraContent { [DebuggerStepThrough] get => _extraContent; set => _extraContent = value; }
        public string ExtraCss { [DebuggerStepThrough] get => _extraCss; set => _extraCss = value; }
        public string ExtraDocumentReady { [DebuggerStepThrough] get => _extraDocumentReady; set => _extraDocumentReady = value; }
        public string ExtraExtra { [DebuggerStepThrough] get => _extraExtra; set => _extraExtra = value; }
        public string ExtraFooter { [DebuggerStepThrough] get => _extraFooter; set => _extraFooter = value; }
        public string ExtraHead { [DebuggerStepThrough] get => _extraHead; set => _extraHead = value; }
        public string ExtraHeader { [DebuggerStepThrough] get => _extraHeader; set => _extraHeader = value; }
        public string ExtraHeadJavascript { [DebuggerStepThrough] get => _extraHeadJavascript; set => _extraHeadJavascript = value; }
        public string ExtraJavaScript { [DebuggerStepThrough] get => _extraJavaScript; set => _extraJavaScript = value; }
        public string ExtraSideBar { [DebuggerStepThrough] get => _extraSideBar; set => _extraSideBar = value; }
        public string FileName { [DebuggerStepThrough] get => _fileName; set => _fileName = value; }
        public IHtmlBuilder Html { [DebuggerStepThrough] get => _html; private set => _html = value; }
        public bool IsErrorPage { [DebuggerStepThrough] get => _isErrorPage; set => _isErrorPage = value; }
        public bool IsMainPage { [DebuggerStepThrough] get => _isMainPage; set => _isMainPage = value; }
        /// <summary>
        /// Reading this before PageSet is assigned throws a NullReferenceException.
        /// </summary>
        public IScriptMenu Menu { [DebuggerStepThrough] get => PageSet.Menu; }
        public int Number { [DebuggerStepThrough] get => _number; set => _number = value; }
        public int FirstPageNumber { [DebuggerStepThrough] get => _firstPageNumber; set => _firstPageNumber = value; }
        public int LastPageNumber { [DebuggerStepThrough] get => _lastPageNumber; set => _lastPageNumber = value; }
        public OutputContext OutputContext { [DebuggerStepThrough] get => _outputContext; }
        public int PreviousPageNumber { [DebuggerStepThrough] get => _previousPageNumber; set => _previousPageNumber = value; }
        public int NextPageNumber { [DebuggerStepThrough] get => _nextPageNumber; set => _nextPageNumber = value; }
        public IMenuItem PreviousPageItem { [DebuggerStepThrough] get => _previousPageItem; set => _previousPageItem = value; }
        public IMenuItem NextPageItem { [DebuggerStepThrough] get => _nextPageItem; set => _nextPageItem = value; }
        public IScriptPageSet PageSet { [DebuggerStepThrough] get => _pageSet; set => _pageSet = value; }
        public string Title { [DebuggerStepThrough] get => _title; set => _title = value; }
        public IHtmlImage Image { [DebuggerStepThrough] get => _image; set => _image = value; }
        public IScriptPlace Place { [DebuggerStepThrough] get => _place; set => _place = value; }
        public string Version { [DebuggerStepThrough] get => ProgramVersion.ShortVersionString(); }

        public void HeadSection()
        {
            this.PageSet.HeadSection();
        }

        public void HeaderSection()
        {
            this.PageSet.HeaderSection();
        }

        public void ContentSection()
        {
            this.PageSet.ContentSection();
        }

        public void FooterSection()
        {
            this.PageSet.FooterSection();
        }

        public void Compiler()
        {
            this.PageSet.Compiler();
        }

        public void SideBarSection()
        {
            // The menu's side menu is written first, then any extra sidebar HTML.
            Menu.SideMenu();
            this.Html.Append(ExtraSideBar);
        }

        public void ExtraSection()
        {
            this.Html.Append(this.ExtraExtra);
        }

        private void AddBaseHead()
        {
            this.ExtraHead += OutputContext.FavIconHtml;
        }

        private void AddBaseJavascript()
        {
            // A missing setting means the local copy of jQuery is used.
            bool useLibraries = _pc.File.GetValueBoolean("publish.use-shared-libraries", false);
            if (useLibraries)
            {
                this.ExtraJavaScript += HtmlUtility.GetScriptTag("https://ajax.googleapis.com/ajax/libs/jquery/3.1.0/jquery.min.js", "");
            }
            else
            {
                // The build stamp in the query string gives each build a different URL, so
                // browsers fetch the new file instead of a cached one.
                this.ExtraJavaScript += HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef + "jquery.min.js" + "?s=" + OutputContext.BuildStamp, "");
            }
            // The site script is always local and is listed after jQuery.
            this.ExtraJavaScript += HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef + "scripts.min.js" + "?s=" + OutputContext.BuildStamp, "");
        }

        /// <summary>
        /// Reading a name that was never set returns an empty string, not null, and setting it
        /// again overwrites the value.
        /// </summary>
        public string this[string name]
        {
            get => GetProperty(name);
            set => SetProperty(name, value);
        }

        public string GetProperty(string name)
        {
            if (_properties.TryGetValue(name, out string value))
            {
                return value;
            }
            return string.Empty;
        }

        public void SetProperty(string name, string value)
        {
            _properties[name] = value;
        }

        public bool GetPropertyBoolean(string name)
        {
            string value = this.GetProperty(name);
            // Only the exact string "1" is true; "true", "0" and a missing property all give
            // false.
            return value == "1";
        }

        #region "FinalizeJavascript"
        //A call to FinalizeJavascript, before the page is built, closes the javascript creation code into a javascript call.
        public void FinalizeJavascript()
        {
            // With no queued code nothing is added, so pages without document-ready code get no
            // extra script.
            if (this.ExtraDocumentReady.Length > 0)
            {
                // Queued code such as "init();" becomes
                // <script>$(document).ready(function(){init();});</script> at the end of
                // ExtraJavaScript.
                this.ExtraJavaScript = this.ExtraJavaScript + "<script>$(document).ready(function(){" + this.ExtraDocumentReady + "});</script>";
                // Clearing the queue means a second call adds no duplicate ready handler.
                this.ExtraDocumentReady = string.Empty;
            }
        }
        #endregion
    }
}
