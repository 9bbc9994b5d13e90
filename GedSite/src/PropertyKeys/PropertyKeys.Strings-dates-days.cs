/*
 * Holds seven key strings, D0 through D6, whose digit matches the last character of
 * "strings-dates-days.d0" to "strings-dates-days.d6"; numbering starts at zero.
 */
namespace PropertyKeys
{
    static class StringsDatesDays
    {
        public const string D0 = "strings-dates-days.d0";
        public const string D1 = "strings-dates-days.d1";
        public const string D2 = "strings-dates-days.d2";
        public const string D3 = "strings-dates-days.d3";
        public const string D4 = "strings-dates-days.d4";
        public const string D5 = "strings-dates-days.d5";
        public const string D6 = "strings-dates-days.d6";
    }
}
