/*
 * Holds thirteen parent relationship key strings prefixed "strings-parent-relationships.", sorted
 * by name from Adopted to Unknown. Each constant name is the capitalised last segment of its
 * string; Godparent, for example, holds "strings-parent-relationships.godparent", so lowercasing a
 * constant name gives its segment.
 */
namespace PropertyKeys
{
    static class StringsParentRelationships
    {
        public const string Adopted = "strings-parent-relationships.adopted";
        public const string Birth = "strings-parent-relationships.birth";
        public const string Candidate = "strings-parent-relationships.candidate";
        public const string Foster = "strings-parent-relationships.foster";
        public const string Godparent = "strings-parent-relationships.godparent";
        public const string Guardian = "strings-parent-relationships.guardian";
        public const string Illegitimate = "strings-parent-relationships.illegitimate";
        public const string Other = "strings-parent-relationships.other";
        public const string Private = "strings-parent-relationships.private";
        public const string Related = "strings-parent-relationships.related";
        public const string Sealing = "strings-parent-relationships.sealing";
        public const string Step = "strings-parent-relationships.step";
        public const string Unknown = "strings-parent-relationships.unknown";
    }
}
