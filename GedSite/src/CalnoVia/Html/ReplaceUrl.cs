using System.Text;
using System.Text.RegularExpressions;

namespace CalnoVia.Html;

/// <summary>
/// Turns the bare URLs of a text into links. URLs inside tags and inside existing links are left
/// as they are.
/// </summary>
public static class ReplaceUrl
{
    private static readonly Regex _urlRegex = new(
        MarkupPattern.kSkip + @"|(?<url>\b(?:https?|ftp)://[^\s<>""']+[^\s<>""'.,;:!?)\]])",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

    /// <summary>
    /// Replaces each bare URL of the text with what the linkify function makes of it.
    /// </summary>
    public static string ReplaceUrls(string text, Func<string, string> linkify)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf("://", StringComparison.Ordinal) < 0)
            return text;
        return _urlRegex.Replace(text, m => m.Groups["url"].Success ? linkify(m.Value) : m.Value);
    }

    /// <summary>
    /// Replaces each bare URL in the builder, as <see cref="ReplaceUrls(string, Func{string, string})"/>.
    /// </summary>
    public static void ReplaceUrls(StringBuilder sb, Func<string, string> linkify)
    {
        var text = sb.ToString();
        var result = ReplaceUrls(text, linkify);
        if (!ReferenceEquals(text, result))
            sb.Clear().Append(result);
    }
}

/// <summary>
/// The part of the URL and e-mail patterns that passes over markup: a whole link element, or any
/// other tag.
/// </summary>
internal static class MarkupPattern
{
    internal const string kSkip = @"<a\b[^>]*>.*?</a\s*>|<[^>]*>";
}
