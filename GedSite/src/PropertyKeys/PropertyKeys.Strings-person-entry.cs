/*
 * Holds ten key strings prefixed "strings-person-entry.": two section headings, labels for father,
 * mother, parent and subject, an ID prefix, a last-edited key, a primary indicator and a heading
 * tag sentence.
 */
namespace PropertyKeys
{
    static class StringsPersonEntry
    {
        public const string CitationSectionHeading = "strings-person-entry.citation-section-heading";
        public const string FatherLabel = "strings-person-entry.father-label";
        public const string HeadingTagSentence = "strings-person-entry.heading-tag-sentence";
        public const string IdPrefix = "strings-person-entry.id-prefix";
        public const string LastEdited = "strings-person-entry.last-edited";
        public const string MotherLabel = "strings-person-entry.mother-label";
        public const string ParentLabel = "strings-person-entry.parent-label";
        public const string ParentSectionHeading = "strings-person-entry.parent-section-heading";
        public const string PrimaryIndicator = "strings-person-entry.primary-indicator";
        public const string SubjectLabel = "strings-person-entry.subject-label";
    }
}
