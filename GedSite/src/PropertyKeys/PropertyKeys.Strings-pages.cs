/*
 * Holds six key strings prefixed "strings-pages.": next and previous page captions, and title keys
 * for the name index, person page, source page and surname index.
 */
namespace PropertyKeys
{
    static class StringsPages
    {
        public const string NextPageCaption = "strings-pages.next-page-caption";
        public const string PrevPageCaption = "strings-pages.prev-page-caption";
        public const string TitleNameIndex = "strings-pages.title-name-index";
        public const string TitlePersonPage = "strings-pages.title-person-page";
        public const string TitleSourcePage = "strings-pages.title-source-page";
        public const string TitleSurnameIndex = "strings-pages.title-surname-index";
    }
}
