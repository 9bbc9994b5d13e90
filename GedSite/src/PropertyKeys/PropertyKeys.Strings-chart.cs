/*
 * Holds seventeen chart label key strings prefixed "strings-chart.", covering kin words, genders,
 * expand and collapse, a legend title and interactive pedigree captions.
 */
namespace PropertyKeys
{
    static class StringsChart
    {
        public const string Child = "strings-chart.child";
        public const string Collapse = "strings-chart.collapse";
        public const string Daughter = "strings-chart.daughter";
        public const string Duplicate = "strings-chart.duplicate";
        public const string Expand = "strings-chart.expand";
        public const string Father = "strings-chart.father";
        public const string Female = "strings-chart.female";
        /// <summary>
        /// These two keys differ only in the last word, chart versus link, so swapping them still
        /// compiles and resolves to the other string.
        /// </summary>
        public const string InteractivePedigreeChart = "strings-chart.interactive-pedigree-chart";
        public const string InteractivePedigreeLink = "strings-chart.interactive-pedigree-link";
        public const string LegendTitle = "strings-chart.legend-title";
        public const string Male = "strings-chart.male";
        public const string Mother = "strings-chart.mother";
        public const string Parent = "strings-chart.parent";
        public const string Son = "strings-chart.son";
        public const string Spouse = "strings-chart.spouse";
        public const string Subject = "strings-chart.subject";
        public const string UnknownGender = "strings-chart.unknown-gender";
    }
}
