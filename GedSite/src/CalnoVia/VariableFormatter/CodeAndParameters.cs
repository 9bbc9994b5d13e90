namespace CalnoVia.VariableFormatter;

/// <summary>
/// Splits variable text at its first unescaped ':' into a code and the rest. Handlers walk their
/// options with <c>while (cp.Code.Length &gt; 0) { ...; cp.Reset(cp.Parameters); }</c>.
/// </summary>
public class CodeAndParameters
{
    private const char kDelimiter = ':';
    private const char kEscape = '\\';

    public CodeAndParameters(string text)
    {
        Reset(text);
    }

    /// <summary>
    /// The text before the first unescaped ':'; empty at the end.
    /// </summary>
    public string Code { get; private set; } = string.Empty;

    /// <summary>
    /// The text after the first unescaped ':'.
    /// </summary>
    public string Parameters { get; private set; } = string.Empty;

    public void Reset(string text)
    {
        text ??= string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == kEscape)
            {
                i++;
                continue;
            }

            if (text[i] == kDelimiter)
            {
                Code = text.Substring(0, i);
                Parameters = text.Substring(i + 1);
                return;
            }
        }

        Code = text;
        Parameters = string.Empty;
    }
}
