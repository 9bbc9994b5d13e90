/*
 * Trims trailing spaces from the output, then scans backward, skipping anything inside
 * angle-bracket tags, and appends a period unless the last visible character is '.', '?' or '!'.
 */
namespace CalnoVia.VariableFormatter;

/// <summary>
/// Ends a sentence with a period unless the last visible character, markup skipped, already is
/// sentence punctuation.
/// </summary>
public sealed class ConditionalPeriodHandlerHtml : IVariableHandler
{
    private const string kSentencePunctuation = ".?!";

    public ConditionalPeriodHandlerHtml(FormatterContext context, string parameters)
    {
        Handler = this;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var sb = context.StringBuilder;
        while (sb.Length > 0 && sb[sb.Length - 1] == ' ')
            sb.Length--;

        bool insideTag = false;
        // Going backward, '>' enters a tag and '<' leaves it, so for "Born.</b>" the scan skips
        // the tag and finds the '.'.
        for (int i = sb.Length - 1; i >= 0; i--)
        {
            char c = sb[i];
            if (c == '>')
                insideTag = true;
            else if (c == '<')
                insideTag = false;
            else if (!insideTag && c > ' ')
            {
                if (kSentencePunctuation.IndexOf(c) == -1)
                    sb.Append('.');
                return true;
            }
        }
        // Output that is empty or holds only tags gets no period.
        return true;
    }
}
