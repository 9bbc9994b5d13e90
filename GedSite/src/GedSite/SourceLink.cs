using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// Provides detailed information about source-related links.
    /// </summary>
    public sealed class SourceLink
    {
        /// <summary>
        /// Format for the URL leading to the correct source page.
        /// 0 = source pages folder name<br/>
        /// 1 = page number, 1 = first source page<br/>
        /// 2 = current source id of anchor
        /// </summary>
        private readonly string formatUrl;

        private readonly string formatPageUrl;
        private readonly string formatFilename;
        private readonly string formatPagePath;
        private readonly OutputContext _outputContext;
        private readonly string _sourcePagesFolderPath;
        private readonly bool _showCitations;
        private readonly bool _showSources;
        private readonly bool _showSourceNumber;
        private int _sourcesPerPage;

        public SourceLink(OutputContext outputContext, bool useXHtmlExtension)
        {
            if (useXHtmlExtension)
            {
                // {0} is the source pages folder, {1} the page number starting at 1, and {2} the
                // source id used as the anchor.
                formatUrl = "../{0}/s{1}.xhtml#s{2}";  // use this for sources, citations, etc.
                formatPageUrl = "../{0}/s{1}.xhtml";  // use this for the first source page link
                formatFilename = "s{0}.xhtml";
                formatPagePath = "{0}\\s{1}.xhtml";
            }
            else
            {
                formatUrl = "../{0}/s{1}.htm#s{2}";  // use this for sources, citations, etc.
                formatPageUrl = "../{0}/s{1}.htm";  // use this for the first source page link
                formatFilename = "s{0}.htm";
                formatPagePath = "{0}\\s{1}.htm";
            }
            _outputContext = outputContext;
            _sourcePagesFolderPath = outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.SourcePagesFolderName);
            _showCitations = outputContext.File.GetValueBoolean("sources.show-citations", false);
            // Sources are shown only when citations are shown as well.
            _showSources = ShowCitations && outputContext.File.GetValueBoolean("sources.show-sources", false);
            SourcesPerPage = outputContext.File.GetValueInt("page-sizes.sources-per-page", false);
            _showSourceNumber = outputContext.File.GetValueBoolean("sources.show-source-number", false);
        }

        public bool ShowCitations
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _showCitations; }
        }

        public bool ShowSources
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _showSources; }
        }

        public bool ShowSourceNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _showSourceNumber; }
        }

        /// <summary>
        /// Gets the number of sources per page as defined in properties 'page-sizes.sources-per-page'.
        /// </summary>
        public int SourcesPerPage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sourcesPerPage;
            }
            private set
            {
                _sourcesPerPage = value;
            }
        }

        /// <summary>
        /// Returns the path of a source page, given a source page number.
        /// </summary>
        /// <param name="pageNumber">The source page number.</param>
        /// <returns>Returns the path of the source file in the output folder.</returns>
        public string GetPagePathByPageNumber(int pageNumber)
        {
            return string.Format(this.formatPagePath, _sourcePagesFolderPath, pageNumber.ToString());
        }

        /// <summary>
        /// Returns a href to a specific source page given its id.
        /// The current source page is calculated from the source id.
        /// </summary>
        /// <param name="id">The id of a source.</param>
        /// <returns>Returns an href link to the specific source.</returns>
        public string GetHRef(int id)
        {
            var pageNumber = GetPageNumber(id);
            return string.Format(this.formatUrl, GedSitePaths.SourcePagesFolderName, pageNumber.ToString(), id.ToString());
        }

        /// <summary>
        /// Returns a href to the specific source page.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <returns>Returns an href link to the specified source page.</returns>
        public string GetPageHRef(int pageNumber)
        {
            return string.Format(this.formatPageUrl, GedSitePaths.SourcePagesFolderName, pageNumber.ToString());
        }

        /// <summary>
        /// Returns the filename of the given page number. The filename depends on whether output is html or xhtml.
        /// </summary>
        /// <param name="pageNumber">The source page number.</param>
        /// <returns>Returns the filename of the source page.</returns>
        public string GetPageFilename(int pageNumber)
        {
            return string.Format(formatFilename, pageNumber.ToString());
        }

        /// <summary>
        /// Returns the source page number for the specified source id. Each source page has up to
        /// <see cref="SourcesPerPage"/> sources on it.
        /// </summary>
        /// <param name="id">The source id.</param>
        /// <returns>Returns the source page number for the specified source id.</returns>
        public int GetPageNumber(int id)
        {
            // Ids start at 1; with 20 sources per page, ids 1 to 20 are on page 1 and id 21 is on
            // page 2. A page size of 0 throws DivideByZeroException.
            return 1 + ((id - 1) / SourcesPerPage);
        }

        /// <summary>
        /// Emits the source number surrounded by square brackets. If ShowSources is true, the
        /// Source Number will have a HREF around it.
        /// </summary>
        /// <param name="html">The target string builder.</param>
        /// <param name="sourceId">The source id number to be displayed.</param>
        public void EmitSourceNumber(HtmlBuilder html, int sourceId)
        {
            if (!ShowSourceNumber)
            {
                return;
            }

            html.Append('[');
            // The link depends on the output context's ShowSources and SourceLink rather than on
            // this instance.
            if (_outputContext.ShowSources)
                html.TagOpen("a", HtmlUtility.GetAttribute("href", _outputContext.SourceLink.GetHRef(sourceId)));
            html.Append('S');
            html.Append(sourceId.ToString());
            if (_outputContext.ShowSources)
                html.TagClose();
            html.Append("] ");
        }
    }
}
