/*
 * Holds three key strings prefixed "strings-dates-prepositions.", one each for day, month and
 * year.
 */
namespace PropertyKeys
{
    static class StringsDatesPrepositions
    {
        public const string BeforeDay = "strings-dates-prepositions.before-day";
        public const string BeforeMonth = "strings-dates-prepositions.before-month";
        public const string BeforeYear = "strings-dates-prepositions.before-year";
    }
}
