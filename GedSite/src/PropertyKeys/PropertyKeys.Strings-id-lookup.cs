/*
 * Holds two form label keys, for an ID field and a submit button, under "strings-id-lookup.".
 */
namespace PropertyKeys
{
    static class StringsIdLookup
    {
        public const string IdLabel = "strings-id-lookup.id-label";
        public const string SubmitLabel = "strings-id-lookup.submit-label";
    }
}
