/*
 * Holds shared constants; a keyword such as "stop" is paired with an upper-case, bracketed
 * variable form, "[STOP]".
 */
namespace GedSite.Variables;

internal static class Constants
{
    public const string kAllPeopleCode = "A";
    public const char kEndPunctuationPeriod = '.';
    public const string kEndPunctuationKeyword = "stop";
    public const string kEndPunctuationVariable = "[STOP]";
    public const string kSentenceKeyword = "sentence";
    public const string kSentenceVariable = "[SENTENCE]";
    /// <summary>
    /// Unlike the other variable constants here, this one has no square brackets.
    /// </summary>
    public const string kContinuationVariable = "CONTINUATION";
}
