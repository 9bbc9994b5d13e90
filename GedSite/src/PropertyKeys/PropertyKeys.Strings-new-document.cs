/*
 * Holds nine key strings prefixed "strings-new-document.", named for tag sets, pages and sections
 * such as main page, search, sources and surname index. Three of them end in tag-set: bio, bmdb
 * and body.
 */
namespace PropertyKeys
{
    static class StringsNewDocument
    {
        public const string BioTagSet = "strings-new-document.bio-tag-set";
        public const string BmdbTagSet = "strings-new-document.bmdb-tag-set";
        public const string BodyTagSet = "strings-new-document.body-tag-set";
        public const string MainPage = "strings-new-document.main-page";
        public const string PersonExhibits = "strings-new-document.person-exhibits";
        public const string References = "strings-new-document.references";
        public const string Search = "strings-new-document.search";
        public const string Sources = "strings-new-document.sources";
        public const string SurnameIndex = "strings-new-document.surname-index";
    }
}
