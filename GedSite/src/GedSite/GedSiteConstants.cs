namespace GedSite;

/// <summary>
/// Names shared by the program's parts: the publish log file, and the tails of the log messages
/// for sentences that could not be used ({0} is the error message, {1} the sentence).
/// </summary>
internal static class GedSiteConstants
{
    /// <summary>
    /// The publish log in the logs folder; its name holds no "-p", as each start deletes the log
    /// files whose path holds one.
    /// </summary>
    public const string PublishLogFilename = "GedSitePublish.log";

    public const string SentenceParseError = "parse error {0} in \"{1}\"";

    public const string SentenceFormatError = "format error {0} in \"{1}\"";

    public const string SentenceUnbalancedCharacters = "unbalanced characters ({0}) in \"{1}\"";

    public const string SentenceUnsupported = "unsupported sentence ({0}): \"{1}\"";
}
