/*
 * Holds seven key strings prefixed "strings-sentences.": a break key, a new-paragraph key, clause
 * and sentence punctuation, punctuation between items, and conjunctions for two items and for more
 * items.
 */
namespace PropertyKeys
{
    static class StringsSentences
    {
        public const string Break = "strings-sentences.break";
        public const string ClausePunctuation = "strings-sentences.clause-punctuation";
        public const string ConjunctionMoreItems = "strings-sentences.conjunction-more-items";
        public const string ConjunctionTwoItems = "strings-sentences.conjunction-two-items";
        public const string NewParagraph = "strings-sentences.new-paragraph";
        public const string PunctuationBetweenItems = "strings-sentences.punctuation-between-items";
        public const string SentencePunctuation = "strings-sentences.sentence-punctuation";
    }
}
