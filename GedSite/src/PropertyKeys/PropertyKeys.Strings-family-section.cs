/*
 * Holds two title keys prefixed "strings-family-section.", one for one family and one for multiple
 * families.
 */
namespace PropertyKeys
{
    static class StringsFamilySection
    {
        public const string TitleMultipleFamilies = "strings-family-section.title-multiple-families";
        public const string TitleOneFamily = "strings-family-section.title-one-family";
    }
}
