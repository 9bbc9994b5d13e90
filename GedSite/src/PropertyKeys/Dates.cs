/*
 * Holds the setting keys under "dates.": one date-format key and one lifespan-format key for each
 * of six contexts, from NameIndex to Chart. Each pair differs only in its last words.
 */
namespace PropertyKeys {
    static class Dates {
        /// <summary>
        /// Each key is "dates." followed by the context and the kind, so "dates." plus
        /// "chart-date-format" gives the value of ChartDateFormat.
        /// </summary>
        public const string NameIndexDateFormat = "dates.name-index-date-format";
        public const string NameIndexLifespanFormat = "dates.name-index-lifespan-format";
        public const string SubjectDateFormat = "dates.subject-date-format";
        public const string SubjectLifespanFormat = "dates.subject-lifespan-format";
        public const string CardsPanelDateFormat = "dates.cards-panel-date-format";
        public const string CardsPanelLifespanFormat = "dates.cards-panel-lifespan-format";
        public const string FamilySectionDateFormat = "dates.family-section-date-format";
        public const string FamilySectionLifespanFormat = "dates.family-section-lifespan-format";
        public const string PersonEntryDateFormat = "dates.person-entry-date-format";
        public const string PersonEntryLifespanFormat = "dates.person-entry-lifespan-format";
        public const string ChartDateFormat = "dates.chart-date-format";
        public const string ChartLifespanFormat = "dates.chart-lifespan-format";
    }
}
