/*
 * Holds twelve pronoun key strings prefixed "strings-pronouns.", forming a grid of three kinds
 * (object, possessive, subject) by four forms (female, male, multiple, unknown). Each cell appears
 * exactly once, sorted by kind and then by form, so a kind and a form select one key: possessive
 * with multiple gives "strings-pronouns.possessive-pronoun-multiple".
 */
namespace PropertyKeys
{
    static class StringsPronouns
    {
        public const string ObjectPronounFemale = "strings-pronouns.object-pronoun-female";
        public const string ObjectPronounMale = "strings-pronouns.object-pronoun-male";
        public const string ObjectPronounMultiple = "strings-pronouns.object-pronoun-multiple";
        public const string ObjectPronounUnknown = "strings-pronouns.object-pronoun-unknown";
        public const string PossessivePronounFemale = "strings-pronouns.possessive-pronoun-female";
        public const string PossessivePronounMale = "strings-pronouns.possessive-pronoun-male";
        public const string PossessivePronounMultiple = "strings-pronouns.possessive-pronoun-multiple";
        public const string PossessivePronounUnknown = "strings-pronouns.possessive-pronoun-unknown";
        public const string SubjectPronounFemale = "strings-pronouns.subject-pronoun-female";
        public const string SubjectPronounMale = "strings-pronouns.subject-pronoun-male";
        public const string SubjectPronounMultiple = "strings-pronouns.subject-pronoun-multiple";
        public const string SubjectPronounUnknown = "strings-pronouns.subject-pronoun-unknown";
    }
}
