using System.Text;
using System.Text.RegularExpressions;

namespace CalnoVia.Html;

/// <summary>
/// Builds attribute strings, script and style tags, and turns plain text into HTML.
/// </summary>
/// <remarks>
/// Every GetXxxAttribute returns <c>name="value" </c>: no leading space and one trailing space, so
/// the result can stand directly before another attribute. <see cref="HtmlBuilder.TagOpen"/> and
/// <see cref="HtmlBuilder.Tag"/> trim it and put the separator in. Values are escaped only for
/// <c>"</c>; callers pass text that is already HTML (an <c>&amp;amp;</c> stays as it is).
/// </remarks>
public static class HtmlUtility
{
    private const string kBreakTag = "<br />";
    private static readonly Regex _tagRegex = new("<[^>]*>", RegexOptions.Compiled);
    private static readonly Regex _whiteSpaceRegex = new(@"\s+", RegexOptions.Compiled);
    private static readonly Regex _paragraphBreakRegex = new(@"\n[ \t]*\n\s*", RegexOptions.Compiled);

    /// <summary>
    /// Gets <c>name="value" </c>.
    /// </summary>
    public static string GetAttribute(string name, string? value)
    {
        return name + "=\"" + EscapeQuotes(value) + "\" ";
    }

    /// <summary>
    /// Gets <c>class="a b c" </c> from the classes that are not empty; "" when all are empty.
    /// Called as <c>text.GetClassAttribute()</c> too.
    /// </summary>
    public static string GetClassAttribute(this string? cssClass, params string?[] moreClasses)
    {
        var classes = new string?[moreClasses.Length + 1];
        classes[0] = cssClass;
        moreClasses.CopyTo(classes, 1);
        var value = JoinClasses(classes);
        return value.Length == 0 ? string.Empty : GetAttribute("class", value);
    }

    /// <summary>
    /// Gets <c>id="id" </c>; "" when the id is empty.
    /// </summary>
    public static string GetIdAttribute(string? id)
    {
        return string.IsNullOrEmpty(id) ? string.Empty : GetAttribute("id", id);
    }

    /// <summary>
    /// Gets <c>href="href" </c>.
    /// </summary>
    public static string GetHRefAttribute(string? href)
    {
        return GetAttribute("href", href);
    }

    /// <summary>
    /// Gets <c>title="text" </c> with any tags taken out of the text; "" when there is no text.
    /// </summary>
    public static string GetTitleAttribute(string? text)
    {
        var title = GetPageTitleValue(text);
        return title.Length == 0 ? string.Empty : GetAttribute("title", title);
    }

    /// <summary>
    /// Gets <c>style="part1part2" </c> from the parts that are not empty; "" when all are empty.
    /// </summary>
    public static string GetStyleAttribute(params string?[] styleParts)
    {
        var style = string.Concat(styleParts.Where(p => !string.IsNullOrEmpty(p)));
        return style.Length == 0 ? string.Empty : GetAttribute("style", style);
    }

    /// <summary>
    /// Gets <c>name:valueunit;</c>; "" when the value is empty.
    /// </summary>
    public static string GetStyleParameter(string name, string? value, string unit)
    {
        return string.IsNullOrEmpty(value) ? string.Empty : name + ":" + value + unit + ";";
    }

    /// <summary>
    /// Gets <c>&lt;script src="src" attributes&gt;&lt;/script&gt;</c>.
    /// </summary>
    public static string GetScriptTag(string src, string attributes = "")
    {
        var sb = new StringBuilder("<script src=\"").Append(src).Append('"');
        if (!string.IsNullOrWhiteSpace(attributes))
            sb.Append(' ').Append(attributes.Trim());
        return sb.Append("></script>").ToString();
    }

    /// <summary>
    /// Gets the link element of a style sheet.
    /// </summary>
    public static string GetStyleTag(string href)
    {
        return "<link rel=\"stylesheet\" href=\"" + href + "\" />";
    }

    /// <summary>
    /// Gets plain text for a page title: tags taken out and white space collapsed.
    /// </summary>
    public static string GetPageTitleValue(string? caption)
    {
        if (string.IsNullOrEmpty(caption))
            return string.Empty;
        var text = _tagRegex.Replace(caption, " ");
        return _whiteSpaceRegex.Replace(text, " ").Trim();
    }

    /// <summary>
    /// Turns plain text into HTML: blocks parted by a blank line go in paragraph elements, and a
    /// single line break becomes a break tag. Text that already holds tags is returned as it is
    /// unless <paramref name="force"/> is true.
    /// </summary>
    public static string TextToHtml(this string? text, string paragraphTag, bool force = false)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        if (!force && text!.IndexOf('<') != -1)
            return text;
        var normalized = text!.Replace("\r\n", "\n").Replace('\r', '\n').Trim();
        var sb = new StringBuilder();
        foreach (var block in _paragraphBreakRegex.Split(normalized))
        {
            var paragraph = block.Trim();
            if (paragraph.Length == 0)
                continue;
            sb.Append('<').Append(paragraphTag).Append('>')
              .Append(paragraph.Replace("\n", kBreakTag))
              .Append("</").Append(paragraphTag).Append('>');
        }
        return sb.ToString();
    }

    /// <summary>
    /// Escapes the double quotes of an attribute value.
    /// </summary>
    internal static string EscapeQuotes(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        return value!.IndexOf('"') == -1 ? value : value.Replace("\"", "&quot;");
    }

    /// <summary>
    /// Joins the classes that are not empty, trimmed, with single spaces.
    /// </summary>
    internal static string JoinClasses(string?[] classes)
    {
        var sb = new StringBuilder();
        foreach (var cssClass in classes)
        {
            if (string.IsNullOrWhiteSpace(cssClass))
                continue;
            if (sb.Length > 0)
                sb.Append(' ');
            sb.Append(cssClass!.Trim());
        }
        return sb.ToString();
    }
}
