/*
 * Holds three exhibit key strings under "strings-exhibits.": a full-size opening key, a references
 * prefix and a text link label.
 */
namespace PropertyKeys
{
    static class StringsExhibits
    {
        public const string OpenFullSize = "strings-exhibits.open-full-size";
        public const string ReferencesPrefix = "strings-exhibits.references-prefix";
        public const string TextLinkLabel = "strings-exhibits.text-link-label";
    }
}
