using System.Globalization;
using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Tidies the start of a formatted sentence: removes leading white space when asked and
/// upper-cases the first visible letter.
/// </summary>
public class StartOfSentence
{
    private readonly bool _removeLeadingWhiteSpace;

    /// <param name="removeLeadingWhiteSpace">Removes white space at the start of the text.</param>
    public StartOfSentence(bool removeLeadingWhiteSpace)
    {
        _removeLeadingWhiteSpace = removeLeadingWhiteSpace;
    }

    /// <summary>
    /// Upper-cases the first visible character when it is a letter. True by default.
    /// </summary>
    public bool CapitalizeFirstLetter { get; set; } = true;

    /// <summary>
    /// Adjusts the start of the text in the builder. HTML tags are skipped when looking for the
    /// first visible character; the text is otherwise left as it is.
    /// </summary>
    public void AdjustSentenceStart(StringBuilder sb)
    {
        if (_removeLeadingWhiteSpace)
        {
            int count = 0;
            while (count < sb.Length && char.IsWhiteSpace(sb[count]))
                count++;
            sb.Remove(0, count);
        }

        if (!CapitalizeFirstLetter)
            return;

        bool insideTag = false;
        for (int i = 0; i < sb.Length; i++)
        {
            char c = sb[i];
            if (insideTag)
            {
                if (c == '>')
                    insideTag = false;
                continue;
            }
            if (c == '<')
            {
                insideTag = true;
                continue;
            }
            if (char.IsWhiteSpace(c))
                continue;
            if (char.IsLetter(c))
                sb[i] = char.ToUpper(c, CultureInfo.CurrentCulture);
            return;
        }
    }
}
