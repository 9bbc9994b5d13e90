/*
 * Holds thirteen key strings, M02 to M11 and M13 to M15, each name matching the two-digit suffix
 * of its value. StringsDatesMonths uses some of the same M-numbered names, but the prefixes
 * differ, so StringsDatesModifiers.M02 and StringsDatesMonths.M02 are distinct keys and need
 * qualifying when both classes are in scope.
 */
namespace PropertyKeys
{
    static class StringsDatesModifiers
    {
        public const string M02 = "strings-dates-modifiers.m02";
        public const string M03 = "strings-dates-modifiers.m03";
        public const string M04 = "strings-dates-modifiers.m04";
        public const string M05 = "strings-dates-modifiers.m05";
        public const string M06 = "strings-dates-modifiers.m06";
        public const string M07 = "strings-dates-modifiers.m07";
        public const string M08 = "strings-dates-modifiers.m08";
        public const string M09 = "strings-dates-modifiers.m09";
        public const string M10 = "strings-dates-modifiers.m10";
        public const string M11 = "strings-dates-modifiers.m11";
        public const string M13 = "strings-dates-modifiers.m13";
        public const string M14 = "strings-dates-modifiers.m14";
        public const string M15 = "strings-dates-modifiers.m15";
    }
}
