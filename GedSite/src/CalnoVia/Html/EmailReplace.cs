using System.Text.RegularExpressions;

namespace CalnoVia.Html;

/// <summary>
/// Turns the e-mail addresses of a text into mailto links. Addresses inside tags and inside
/// existing links are left as they are.
/// </summary>
public static class EmailReplace
{
    private static readonly Regex _emailRegex = new(
        MarkupPattern.kSkip + @"|(?<email>\b[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}\b)",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

    /// <summary>
    /// Replaces each bare e-mail address with <c>&lt;a href="mailto:address"&gt;address&lt;/a&gt;</c>.
    /// </summary>
    public static string ReplaceEmails(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf('@') < 0)
            return text;
        return _emailRegex.Replace(text, m => m.Groups["email"].Success
            ? "<a href=\"mailto:" + m.Value + "\">" + m.Value + "</a>"
            : m.Value);
    }
}
