/*
 * Holds ten key strings prefixed "strings-family-heading-sentences." in five pairs, each a key and
 * its matching Label key. The first two pairs use Label and Value suffixes, as ChildrenOfLabel
 * with ChildrenOfValue. The three role pairs use a bare name and a Label suffix, as RoleChild with
 * RoleChildLabel.
 */
namespace PropertyKeys
{
    static class StringsFamilyHeadingSentences
    {
        public const string ChildrenOfLabel = "strings-family-heading-sentences.children-of-label";
        public const string ChildrenOfValue = "strings-family-heading-sentences.children-of-value";
        public const string FamilyNLabel = "strings-family-heading-sentences.family-n-label";
        public const string FamilyNValue = "strings-family-heading-sentences.family-n-value";
        public const string RoleChild = "strings-family-heading-sentences.role-child";
        public const string RoleChildLabel = "strings-family-heading-sentences.role-child-label";
        public const string RolePartner = "strings-family-heading-sentences.role-partner";
        public const string RolePartnerLabel = "strings-family-heading-sentences.role-partner-label";
        public const string RoleSubject = "strings-family-heading-sentences.role-subject";
        public const string RoleSubjectLabel = "strings-family-heading-sentences.role-subject-label";
    }
}
