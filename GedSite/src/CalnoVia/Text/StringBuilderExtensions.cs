using System.Globalization;
using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// StringBuilder helpers, including writers of JavaScript/JSON values.
/// </summary>
public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the text after the delimiter; the delimiter is written only when the builder already
    /// has text, and empty text is skipped.
    /// </summary>
    public static StringBuilder AppendWithDelimiter(this StringBuilder sb, char delimiter, string? text)
    {
        if (string.IsNullOrEmpty(text))
            return sb;
        if (sb.Length > 0)
            sb.Append(delimiter);
        return sb.Append(text);
    }

    /// <summary>
    /// Ordinal index of the value at or after startIndex, or -1.
    /// </summary>
    public static int IndexOf(this StringBuilder sb, string value, int startIndex)
    {
        int last = sb.Length - value.Length;
        for (int i = Math.Max(0, startIndex); i <= last; i++)
        {
            int j = 0;
            while (j < value.Length && sb[i + j] == value[j])
                j++;
            if (j == value.Length)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// True when the builder's text starts with the value (ordinal).
    /// </summary>
    public static bool StartsWith(this StringBuilder sb, string value)
    {
        if (string.IsNullOrEmpty(value) || sb.Length < value.Length)
            return string.IsNullOrEmpty(value);
        for (int i = 0; i < value.Length; i++)
        {
            if (sb[i] != value[i])
                return false;
        }
        return true;
    }

    /// <summary>
    /// Appends an integer as a JSON number.
    /// </summary>
    public static StringBuilder JsonAppend(this StringBuilder sb, int value)
    {
        return sb.Append(value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Appends a boolean as the JSON literal true or false.
    /// </summary>
    public static StringBuilder JsonAppend(this StringBuilder sb, bool value)
    {
        return sb.Append(value ? "true" : "false");
    }

    /// <summary>
    /// Appends the prefix character, then the integer as a JSON number.
    /// </summary>
    public static StringBuilder JsonAppend(this StringBuilder sb, char prefix, int value)
    {
        return sb.Append(prefix).JsonAppend(value);
    }

    /// <summary>
    /// Appends the prefix character, then the text as a quoted JSON string.
    /// </summary>
    public static StringBuilder JsonAppend(this StringBuilder sb, char prefix, string? text)
    {
        return sb.Append(prefix).JsonAppend(text);
    }

    /// <summary>
    /// Appends the text as a quoted JSON string, escaping quotes, backslashes, control characters
    /// and "&lt;/" (so that the text can sit in a script element).
    /// </summary>
    public static StringBuilder JsonAppend(this StringBuilder sb, string? text)
    {
        sb.Append('"');
        if (text is not null)
        {
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '/':
                        if (i > 0 && text[i - 1] == '<')
                            sb.Append("\\/");
                        else
                            sb.Append(c);
                        break;
                    default:
                        if (c < ' ' || c == '\u2028' || c == '\u2029')
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            sb.Append(c);
                        break;
                }
            }
        }
        return sb.Append('"');
    }

    /// <summary>
    /// Appends an integer in double quotes, as a JSON object key.
    /// </summary>
    public static StringBuilder JsonAppendQuoted(this StringBuilder sb, int value)
    {
        return sb.Append('"').JsonAppend(value).Append('"');
    }
}
