using System.Text;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// Tidies the punctuation left where optional parts of a sentence dropped out: doubled spaces
/// become one, and a space before ',', '.' or ';' goes.
/// </summary>
public sealed class PunctuationHandlerEnglish : IPunctuationHandler
{
    public void Adjust(StringBuilder sb, int start)
    {
        for (int i = sb.Length - 1; i > start; i--)
        {
            if (sb[i - 1] != ' ')
                continue;

            char c = sb[i];
            if (c == ' ' || c == ',' || c == '.' || c == ';')
                sb.Remove(i - 1, 1);
        }
    }
}
