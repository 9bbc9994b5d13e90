using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using XBaseReader;

namespace CalnoVia.Text;

/// <summary>
/// String helpers used across the program.
/// </summary>
public static partial class StringExtensions
{
    private const char kEscape = '\\';

    private static readonly Regex kHtmlTag = new(@"<[^>]*>", RegexOptions.Compiled);

    private static readonly Regex kLineManagementHtml = new(@"<\s*/?\s*(br|p|div|li|ul|ol|dl|dt|dd|table|tr|td|th|h[1-6]|pre|hr|blockquote)\b",
        RegexOptions.Compiled | RegexOptions.IgnoreCase);

    /// <summary>
    /// True when the string is null or empty; an instance-style form of string.IsNullOrEmpty.
    /// </summary>
    public static bool IsNullOrEmpty(this string? value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Compares two strings ordinally, ignoring case; two nulls are equal.
    /// </summary>
    public static bool EqualsIgnoreCase(this string? value, string? other)
    {
        return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the string starts with the prefix, ignoring case (ordinal).
    /// </summary>
    public static bool StartsWithIgnoreCase(this string? value, string prefix)
    {
        return value is not null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the string ends with the suffix, ignoring case (ordinal).
    /// </summary>
    public static bool EndsWithIgnoreCase(this string? value, string suffix)
    {
        return value is not null && value.EndsWith(suffix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the string contains the text, ignoring case (ordinal).
    /// </summary>
    public static bool ContainsIgnoreCase(this string? value, string text)
    {
        return value is not null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Index of the first occurrence of the text, ignoring case (ordinal), or -1.
    /// </summary>
    public static int IndexOfIgnoreCase(this string value, string text)
    {
        return value.IndexOf(text, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Index of the first c at or after startIndex that is not escaped by a backslash, or -1.
    /// </summary>
    public static int IndexOfNonEscaped(this string value, char c, int startIndex)
    {
        for (int i = startIndex; i < value.Length; i++)
        {
            if (value[i] == kEscape)
            {
                // The escaped character is skipped.
                i++;
                continue;
            }
            if (value[i] == c)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Puts the prefix before a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Wrap(this string? value, string prefix)
    {
        return Wrap(value, prefix, string.Empty);
    }

    /// <summary>
    /// Puts the prefix and suffix around a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Wrap(this string? value, string prefix, string suffix)
    {
        return XBaseExtensions.Wrap(value!, prefix, suffix);
    }

    /// <summary>
    /// Puts the prefix before a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Prefix(this string? value, string prefix)
    {
        return Wrap(value, prefix, string.Empty);
    }

    /// <summary>
    /// Puts the prefix character before a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Prefix(this string? value, char prefix)
    {
        return string.IsNullOrEmpty(value) ? string.Empty : prefix + value;
    }

    /// <summary>
    /// Joins the text to the value with the delimiter; the delimiter is used only when both are
    /// not empty.
    /// </summary>
    public static string AppendWithDelimiter(this string? value, string delimiter, string? text)
    {
        if (string.IsNullOrEmpty(value))
            return text ?? string.Empty;
        if (string.IsNullOrEmpty(text))
            return value!;
        return value + delimiter + text;
    }

    /// <summary>
    /// Splits at the first separator: the text before it, the text after it and the number of
    /// parts found (1 when there is no separator, giving (value, "", 1)).
    /// </summary>
    public static (string, string, int) SplitAt(this string value, char separator)
    {
        int index = value.IndexOf(separator);
        return index < 0 ? (value, string.Empty, 1) : (value.Substring(0, index), value.Substring(index + 1), 2);
    }

    /// <summary>
    /// Splits at the first separator that the escape character does not escape. The escape
    /// characters are kept in both parts.
    /// </summary>
    public static (string, string, int) SplitAt(this string value, char separator, char escape)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] == escape)
            {
                i++;
                continue;
            }
            if (value[i] == separator)
                return (value.Substring(0, i), value.Substring(i + 1), 2);
        }
        return (value, string.Empty, 1);
    }

    /// <summary>
    /// Splits at the first separator string: before, after and the number of parts found.
    /// </summary>
    public static (string, string, int) SplitAt(this string value, string separator)
    {
        int index = value.IndexOf(separator, StringComparison.Ordinal);
        return index < 0 ? (value, string.Empty, 1) : (value.Substring(0, index), value.Substring(index + separator.Length), 2);
    }

    /// <summary>
    /// Splits once at the first separator; without one, before is the whole value and after is "".
    /// </summary>
    public static void SplitOnceAt(this string value, out string before, out string after, char separator)
    {
        (before, after, _) = SplitAt(value ?? string.Empty, separator);
    }

    /// <summary>
    /// Splits once at the first separator string; without one, before is the whole value and after is "".
    /// </summary>
    public static void SplitOnceAt(this string value, out string before, out string after, string separator)
    {
        (before, after, _) = SplitAt(value ?? string.Empty, separator);
    }

    /// <summary>
    /// Splits once at the first separator.
    /// </summary>
    public static SplitOnceResult SplitOnceAt(this string value, char separator)
    {
        SplitOnceAt(value, out string before, out string after, separator);
        return new SplitOnceResult(before, after);
    }

    /// <summary>
    /// True when the string has at least one character and all are the digits 0-9.
    /// </summary>
    public static bool IsAllDigits(this string? value)
    {
        if (string.IsNullOrEmpty(value))
            return false;
        foreach (char c in value!)
        {
            if (c < '0' || c > '9')
                return false;
        }
        return true;
    }

    /// <summary>
    /// True when the value sorts before the other, ordinally. Zero-padded version strings such as
    /// "004.006.002" compare as versions this way.
    /// </summary>
    public static bool LessThan(this string value, string other)
    {
        return string.CompareOrdinal(value, other) < 0;
    }

    /// <summary>
    /// Upper-cases the first character.
    /// </summary>
    public static string Capitalize(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        return char.ToUpper(value[0], CultureInfo.CurrentCulture) + value.Substring(1);
    }

    /// <summary>
    /// Lower-cases the first character that is not white space.
    /// </summary>
    public static string LowercaseFirstNonSpace(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                char lower = char.ToLower(value[i], CultureInfo.CurrentCulture);
                return lower == value[i] ? value : value.Substring(0, i) + lower + value.Substring(i + 1);
            }
        }
        return value;
    }

    /// <summary>
    /// The text up to the first space, or the whole string when it has none.
    /// </summary>
    public static string GetFirstWord(this string value)
    {
        int index = value.IndexOf(' ');
        return index < 0 ? value : value.Substring(0, index);
    }

    /// <summary>
    /// Removes every &lt;...&gt; tag; entities are left as they are.
    /// </summary>
    public static string RemoveHtmlTags(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        return kHtmlTag.Replace(value, string.Empty);
    }

    /// <summary>
    /// True when the text has HTML that manages lines itself (br, p, div, lists, tables, headings, pre, ...).
    /// </summary>
    public static bool HasLineManagementHtml(this string value)
    {
        return !string.IsNullOrEmpty(value) && kLineManagementHtml.IsMatch(value);
    }

    /// <summary>
    /// True when the path is neither rooted nor a URL.
    /// </summary>
    public static bool IsRelativePath(this string path)
    {
        if (string.IsNullOrEmpty(path))
            return false;
        if (path.IndexOf("://", StringComparison.Ordinal) > 0)
            return false;
        // A drive-letter or UNC path is rooted even where Path does not know that form.
        if (path.Length >= 2 && path[1] == ':' || path.StartsWith(@"\\", StringComparison.Ordinal))
            return false;
        return !Path.IsPathRooted(path);
    }

    /// <summary>
    /// The URL when it is no longer than maxLength, else its start cut to fit with "…" at the end.
    /// A maxLength of 0 or less leaves it unchanged.
    /// </summary>
    public static string ShortenUrl(this string url, int maxLength)
    {
        if (maxLength <= 0 || string.IsNullOrEmpty(url) || url.Length <= maxLength)
            return url;
        return url.Substring(0, Math.Max(1, maxLength - 1)) + "…";
    }
}
