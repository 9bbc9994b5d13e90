/*
 * Holds four format key strings prefixed "strings-relationships.": child-of, daughter-of,
 * partner-of and son-of.
 */
namespace PropertyKeys
{
    static class StringsRelationships
    {
        public const string ChildOfFormat = "strings-relationships.child-of-format";
        public const string DaughterOfFormat = "strings-relationships.daughter-of-format";
        public const string PartnerOfFormat = "strings-relationships.partner-of-format";
        public const string SonOfFormat = "strings-relationships.son-of-format";
    }
}
