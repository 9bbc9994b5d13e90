using System.Text;

namespace CalnoVia.Utility;

/// <summary>
/// Text helpers for source text that goes into HTML.
/// </summary>
public static class HtmlTextExtensions
{
    /// <summary>
    /// Replaces each doubled angle bracket ("&lt;&lt;", "&gt;&gt;") with the HTML entity of one
    /// bracket, so the brackets show as text and are not read as a tag.
    /// </summary>
    public static string ReplaceDoubleAngles(this string text)
    {
        if (string.IsNullOrEmpty(text) || (text.IndexOf("<<", StringComparison.Ordinal) < 0 && text.IndexOf(">>", StringComparison.Ordinal) < 0))
            return text;
        return text.Replace("<<", "&lt;").Replace(">>", "&gt;");
    }

    /// <summary>
    /// Replaces each doubled angle bracket in the builder, as <see cref="ReplaceDoubleAngles(string)"/>.
    /// </summary>
    public static void ReplaceDoubleAngles(this StringBuilder sb)
    {
        sb.Replace("<<", "&lt;").Replace(">>", "&gt;");
    }
}
