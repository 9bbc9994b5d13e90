/*
 * Holds twelve key strings, M01 to M12, zero-padded to two digits so the strings sort ordinally in
 * numeric order: "m02" comes before "m10", whereas an unpadded "m2" would come after "m10". A key
 * built from the number 7 must therefore read "strings-dates-months.m07".
 */
namespace PropertyKeys
{
    static class StringsDatesMonths
    {
        public const string M01 = "strings-dates-months.m01";
        public const string M02 = "strings-dates-months.m02";
        public const string M03 = "strings-dates-months.m03";
        public const string M04 = "strings-dates-months.m04";
        public const string M05 = "strings-dates-months.m05";
        public const string M06 = "strings-dates-months.m06";
        public const string M07 = "strings-dates-months.m07";
        public const string M08 = "strings-dates-months.m08";
        public const string M09 = "strings-dates-months.m09";
        public const string M10 = "strings-dates-months.m10";
        public const string M11 = "strings-dates-months.m11";
        public const string M12 = "strings-dates-months.m12";
    }
}
