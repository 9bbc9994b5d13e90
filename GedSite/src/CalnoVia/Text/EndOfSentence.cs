using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Ends a formatted sentence: trailing spaces and clause punctuation are removed and the ending
/// text (usually a period) is placed before or after a closing parenthesis or quote, as set.
/// </summary>
public class EndOfSentence
{
    /// <summary>
    /// The text passed to <see cref="AddEndingText"/> to place existing ending punctuation
    /// without adding any.
    /// </summary>
    protected const string kNothing = "\0";

    /// <summary>
    /// Where the period goes relative to a closing parenthesis or quote.
    /// </summary>
    public enum PeriodPosition
    {
        /// <summary>Inside: "(text.)".</summary>
        Before,
        /// <summary>Outside: "(text).".</summary>
        After,
    }

    /// <param name="clausePunctuation">Characters that end a clause, such as ",;:".</param>
    /// <param name="sentencePunctuation">Characters that end a sentence, such as ".!?".</param>
    public EndOfSentence(string clausePunctuation, string sentencePunctuation)
    {
        ClausePunctuation = clausePunctuation ?? string.Empty;
        EndingPunctuation = sentencePunctuation ?? string.Empty;
    }

    /// <summary>
    /// Characters that end a clause; removed from the end of the sentence before the ending text.
    /// </summary>
    public string ClausePunctuation { get; }

    /// <summary>
    /// Characters that end a sentence.
    /// </summary>
    public string EndingPunctuation { get; }

    public PeriodPosition PeriodAndParen { get; set; } = PeriodPosition.Before;

    public PeriodPosition PeriodAndQuote { get; set; } = PeriodPosition.Before;

    /// <summary>
    /// Removes trailing spaces and clause punctuation, then adds the text. When the sentence ends
    /// with a closing parenthesis or quote whose position is Before, the text goes inside it.
    /// With "\0" nothing is added, but ending punctuation next to a closing parenthesis or quote
    /// is moved to the side that the positions ask for.
    /// </summary>
    public virtual void AddEndingText(StringBuilder sb, string text)
    {
        TrimEnd(sb);
        int last = LastVisible(sb, sb.Length);
        if (last < 0)
        {
            if (text != kNothing)
                sb.Append(text);
            return;
        }

        if (text == kNothing)
        {
            PlaceExistingPunctuation(sb, last);
            return;
        }

        // A closing parenthesis or quote; clause punctuation just inside it is removed as well.
        int closer = IsCloser(sb[last]) ? last : -1;
        int end = closer >= 0 ? LastVisible(sb, closer) : last;
        if (closer >= 0 && end >= 0 && EndingPunctuation.IndexOf(sb[end]) >= 0)
        {
            // "(text.)" already ends the sentence; only the placement is adjusted.
            PlaceExistingPunctuation(sb, last);
            return;
        }
        while (end >= 0 && ClausePunctuation.IndexOf(sb[end]) >= 0)
        {
            sb.Remove(end, 1);
            if (closer > end)
                closer--;
            end = LastVisible(sb, end);
        }

        if (closer >= 0 && GetPosition(sb[closer]) == PeriodPosition.Before)
        {
            sb.Insert(closer, text);
        }
        else
        {
            TrimEnd(sb);
            sb.Append(text);
        }
    }

    /// <summary>
    /// Removes trailing spaces.
    /// </summary>
    protected static void TrimEnd(StringBuilder sb)
    {
        int length = sb.Length;
        while (length > 0 && char.IsWhiteSpace(sb[length - 1]))
            length--;
        sb.Length = length;
    }

    private void PlaceExistingPunctuation(StringBuilder sb, int last)
    {
        char c = sb[last];
        if (EndingPunctuation.IndexOf(c) >= 0)
        {
            // "(text)." with Before becomes "(text.)".
            int before = LastVisible(sb, last);
            if (before >= 0 && IsCloser(sb[before]) && GetPosition(sb[before]) == PeriodPosition.Before)
            {
                sb.Remove(last, 1);
                sb.Insert(before, c);
            }
        }
        else if (IsCloser(c) && GetPosition(c) == PeriodPosition.After)
        {
            // "(text.)" with After becomes "(text).".
            int before = LastVisible(sb, last);
            if (before >= 0 && EndingPunctuation.IndexOf(sb[before]) >= 0)
            {
                char punctuation = sb[before];
                sb.Remove(before, 1);
                sb.Append(punctuation);
            }
        }
    }

    private PeriodPosition GetPosition(char closer)
    {
        return closer == ')' ? PeriodAndParen : PeriodAndQuote;
    }

    private static bool IsCloser(char c)
    {
        return c is ')' or '"' or '\u201D';
    }

    /// <summary>
    /// Index of the last visible character before the end index, skipping HTML tags and spaces;
    /// -1 when there is none.
    /// </summary>
    private static int LastVisible(StringBuilder sb, int endIndex)
    {
        bool insideTag = false;
        for (int i = endIndex - 1; i >= 0; i--)
        {
            char c = sb[i];
            if (c == '>')
            {
                insideTag = true;
                continue;
            }
            if (c == '<' && insideTag)
            {
                insideTag = false;
                continue;
            }
            if (!insideTag && !char.IsWhiteSpace(c))
                return i;
        }
        return -1;
    }
}

/// <summary>
/// Places citation references at the end of a sentence: after its ending punctuation and any
/// closing parenthesis or quote.
/// </summary>
public class EndOfSentenceForCitations : EndOfSentence
{
    public EndOfSentenceForCitations(string clausePunctuation, string sentencePunctuation)
        : base(clausePunctuation, sentencePunctuation)
    {
    }

    /// <summary>
    /// Removes trailing spaces and appends the references; empty references change nothing.
    /// </summary>
    public override void AddEndingText(StringBuilder sb, string text)
    {
        if (string.IsNullOrEmpty(text) || text == kNothing)
            return;
        TrimEnd(sb);
        sb.Append(text);
    }
}

/// <summary>
/// Places exhibit markup at the end of a sentence, as citation references are placed.
/// </summary>
public class EndOfSentenceForExhibits : EndOfSentenceForCitations
{
    public EndOfSentenceForExhibits(string clausePunctuation, string sentencePunctuation)
        : base(clausePunctuation, sentencePunctuation)
    {
    }
}
