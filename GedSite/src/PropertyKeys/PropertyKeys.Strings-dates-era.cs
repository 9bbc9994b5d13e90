/*
 * Holds one key string, "strings-dates-era.before-common-era", for its group.
 */
namespace PropertyKeys
{
    static class StringsDatesEra
    {
        public const string BeforeCommonEra = "strings-dates-era.before-common-era";
    }
}
