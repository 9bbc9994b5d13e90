/*
 * Holds four key strings prefixed "strings-family-explorer.": a button label and three heading
 * keys for children, partners and children, and siblings.
 */
namespace PropertyKeys
{
    static class StringsFamilyExplorer
    {
        public const string ButtonLabel = "strings-family-explorer.button-label";
        public const string ChildrenHeading = "strings-family-explorer.children-heading";
        public const string PartnersAndChildrenHeading = "strings-family-explorer.partners-and-children-heading";
        public const string SiblingHeading = "strings-family-explorer.sibling-heading";
    }
}
