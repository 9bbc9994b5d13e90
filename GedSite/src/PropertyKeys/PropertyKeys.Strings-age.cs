/*
 * Holds five age key strings under "strings-age.": an approximate marker, two age formats and two
 * when templates.
 */
namespace PropertyKeys
{
    static class StringsAge
    {
        public const string AgeApproximateMarker = "strings-age.age-approximate-marker";
        public const string AgeAtFormat = "strings-age.age-at-format";
        public const string AgeCommasFormat = "strings-age.age-commas-format";
        public const string WhenRangeTemplate = "strings-age.when-range-template";
        public const string WhenTemplate = "strings-age.when-template";
    }
}
