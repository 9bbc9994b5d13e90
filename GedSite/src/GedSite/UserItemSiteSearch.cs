/*
 * Adds a client-side site search to a page. It emits a search HTML template read from the
 * application folder through the mixer, then adds the search script, stylesheet and a
 * configuration script to the page. It also writes the search index data file into the output
 * JavaScript folder and flags on the output context that the site has a search. The page
 * properties "HasSearch" and "HasSearchCss" keep the scripts and stylesheet from being added to
 * one page twice, and the CSS copy also checks a flag shared across the whole output.
 */
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

namespace GedSite
{
    public sealed class UserItemSiteSearch : UserItem
    {
        /// <summary>
        /// The template path is relative to the application's base directory.
        /// </summary>
        const string kTemplate = "Templates\\search-template.htm";

        public const string kHasSiteSearch = "HasSiteSearch";
        public const string kCssFileCopied = "HasSearchCss";
        /// <summary>
        /// The name of the index file CreateSearchIndex writes; the page loads it by the same name.
        /// </summary>
        public const string kDataFileName = "sssearch_data.js";

        public UserItemSiteSearch(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            string template = GetTemplate();
            _oc.Mixer.EmitContent(page, html, template);
            AdjustPage(page);
            SiteSearch siteSearch = new(_oc, SiteSearchMode.Index);
            // Each call writes the index to the same path in the output JavaScript folder.
            siteSearch.CreateSearchIndex(Path.Combine(_pc.Paths.OutputFolder(GedSitePaths.JavascriptFolderName), kDataFileName));
            _oc.SetProperty(kHasSiteSearch, true);
        }

        void AdjustPage(Page page)
        {
            if (page.GetPropertyBoolean("HasSearch"))
            {
                return;
            }

            page.SetProperty("HasSearch", "1");

            // The build stamp in the query string changes the script URL from one build to the
            // next.
            page.ExtraJavaScript +=
                HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef + "sssearch.min.js?s=" + _oc.BuildStamp, "");

            // Copy search.css
            CopySearchCss(_oc, page);

            // This builds one script that creates the search object, for example oSearch=new
            // SSSearch({defaultSearch:'…',showMethod:true,…,stringBorn:"…"}).
            StringBuilder sb = new();
            sb.Append("<script>");
            sb.Append("oSearch=new SSSearch({");
            sb.Append("defaultSearch:'").Append(_pc.File.GetValueString(_valueElement, "item-search.method"));
            bool showMethod = _pc.File.GetValueBoolean(_valueElement, "item-search.show-method", false);
            // The boolean is lowercased because bool.ToString gives "True" or "False", while
            // JavaScript needs true or false.
            sb.Append("',showMethod:").Append(showMethod.ToString().ToLower());
            sb.Append(",maxPages:").Append(_pc.File.GetValueString(_valueElement, "item-search.max-pages"));
            sb.Append(",itemsPerPage:").Append(_pc.File.GetValueString(_valueElement, "item-search.items-per-page"));
            bool matchDiacritics = _pc.File.GetValueBoolean(_valueElement, "item-search.match-diacritics", false);
            sb.Append(",matchDiacritics:").Append(matchDiacritics.ToString().ToLower());
            sb.Append(",groupPrefix:'../'");
            sb.Append(",searchPlaces:false");
            string helpText = _pc.File.GetValueString(_valueElement, "item-search.help-text");
            // When the help text is empty the option is left out. Otherwise it is
            // JavaScript-encoded, so quotes and newlines cannot end the literal.
            if (string.IsNullOrEmpty(helpText) == false)
            {
                sb.Append(",stringHelpText:'").Append(HttpUtility.JavaScriptStringEncode(helpText)).Append('\'');
            }

            AppendOptionStrings(sb);

            // End of parameters.
            sb.Append("});</script>");

            // The data script comes after the configuration script in the page's JavaScript.
            sb.Append(HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef + "sssearch_data.js?s=" + _oc.BuildStamp,
                ""));

            page.ExtraJavaScript += sb.ToString();
        }

        void AppendOptionStrings(StringBuilder sb)
        {
            AppendOptionString(sb, "strings-search.birth-year-prefix", "Born");
            AppendOptionString(sb, "strings-search.death-year-prefix", "Died");
            AppendOptionString(sb, "strings-search.father-prefix", "Father");
            AppendOptionString(sb, "strings-search.mother-prefix", "Mother");
            AppendOptionString(sb, "strings-search.name-variation-prefix", "NameVar");
            AppendOptionString(sb, "strings-search.next-button", "Next");
            AppendOptionString(sb, "strings-search.no-matches", "NoMatches");
            AppendOptionString(sb, "strings-search.place-prefix", "Place");
            AppendOptionString(sb, "strings-search.previous-button", "Previous");
            AppendOptionString(sb, "strings-search.reference-prefix", "Reference");
            AppendOptionString(sb, "strings-search.result-counts", "Results");
            AppendOptionString(sb, "strings-search.spouse-prefix", "Spouse");
            AppendOptionString(sb, "strings-search.threshold-message", "NotClose");
        }

        /// <summary>
        /// The option name is "string" plus the suffix: suffix "Born" with value "b." gives
        /// ,stringBorn:"b.". The value is JavaScript-encoded to fit inside the double quotes.
        /// </summary>
        void AppendOptionString(StringBuilder sb, string key, string optionSuffix)
        {
            string temp = _pc.GetStringsValue(key);
            sb.Append($",string{optionSuffix}:\"{HttpUtility.JavaScriptStringEncode(temp)}\"");
        }

        static string GetTemplate()
        {
            // The template is read from disk on every call, and File.ReadAllText throws if it is
            // missing.
            return File.ReadAllText(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, kTemplate));
        }

        public static void CopySearchCss(OutputContext outputContext, Page page)
        {
            // The per-page flag ensures the style tag is added to a page only once.
            if (page.GetPropertyBoolean(kCssFileCopied) == true)
            {
                return;
            }

            page.SetProperty(kCssFileCopied, "1");

            // Modify global property to handle case that the CSS file is already in the process of copying. 
            bool oldValue = outputContext.GetPropertyBoolean(kCssFileCopied);
            // The old value is read before the flag is set, so only the first caller across the
            // output passes false to the copier, and later callers pass true.
            outputContext.SetProperty(kCssFileCopied, "1");

            FileCopier copier = new(outputContext.PropertiesContext);
            string outputFile = copier.CopyAndReturnRelativePath(
                Path.Combine(ApplicationInformation.RtPath.BaseDirectory, GedSitePaths.CSSFolderName, "search.css"),
                GedSitePaths.StylesFolderName, true, oldValue);

            // The style tag is added to the page even when the copier is told the file was already
            // handled.
            page.ExtraCss += HtmlUtility.GetStyleTag(outputFile);
        }
    }
}
