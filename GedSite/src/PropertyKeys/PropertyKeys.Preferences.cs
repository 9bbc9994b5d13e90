/*
 * Holds preference key strings, all prefixed "preferences.", and the bare option words that two of
 * those keys accept.
 */
namespace PropertyKeys
{
    static class Preferences
    {
        public const string DefaultHtmlEditor = "preferences.default-html-editor";
        public const string DefaultHtmlEditor_Html = "html";
        public const string DefaultHtmlEditor_Text = "text";
        public const string ShowListItemTooltips = "preferences.show-list-item-tooltips";
        /// <summary>
        /// The five period options are lowercase hyphenated words; as const strings their text is
        /// embedded at each call site when that code is compiled.
        /// </summary>
        public const string UpgradeQueryPeriod = "preferences.upgrade-query-period";
        public const string UpgradeQueryPeriod_Never = "never";
        public const string UpgradeQueryPeriod_PerSession = "per-session";
        public const string UpgradeQueryPeriod_PerDay = "per-day";
        public const string UpgradeQueryPeriod_PerWeek = "per-week";
        public const string UpgradeQueryPeriod_PerMonth = "per-month";
    }
}
