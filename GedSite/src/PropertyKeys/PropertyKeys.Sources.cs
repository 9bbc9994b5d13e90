/*
 * Holds source and citation key strings, all prefixed "sources.", with option words for
 * AddSourceNote and CitationTemplate; the other keys have no options listed.
 */
namespace PropertyKeys
{
    static class Sources
    {
        public const string AddSourceExhibitsToCitation = "sources.add-source-exhibits-to-citation";
        public const string AddSourceNote = "sources.add-source-note";
        /// <summary>
        /// Four AddSourceNote options: ignore, or append to citations, to sources, or to both.
        /// </summary>
        public const string AddSourceNote_Ignore = "ignore";
        public const string AddSourceNote_AppendToCitations = "append-to-citations";
        public const string AddSourceNote_AppendToSources = "append-to-sources";
        public const string AddSourceNote_AppendToBoth = "append-to-both";
        public const string AddSourceText = "sources.add-source-text";
        public const string CitationTemplate = "sources.citation-template";
        /// <summary>
        /// CitationTemplate options are "f", "s" and "f-s"; the last joins the first two with a
        /// hyphen, so a StartsWith test for "f" matches both "f" and "f-s".
        /// </summary>
        public const string CitationTemplate_F = "f";
        public const string CitationTemplate_S = "s";
        public const string CitationTemplate_FS = "f-s";
        public const string MaxUrlLength = "sources.max-url-length";
        public const string RepositoryIdField = "sources.repository-id-field";
        public const string ShowCitations = "sources.show-citations";
        public const string ShowSourceNumber = "sources.show-source-number";
        public const string ShowSources = "sources.show-sources";
        /// <summary>
        /// TCF, TCS and TSF hold hyphenated strings, t-c-f, t-c-s and t-s-f, so each constant name
        /// is its key's last segment without hyphens.
        /// </summary>
        public const string TCF = "sources.t-c-f";
        public const string TCS = "sources.t-c-s";
        public const string TSF = "sources.t-s-f";
        public const string UseApplicationTypes = "sources.use-application-types";
    }
}
