namespace CalnoVia.Text;

/// <summary>
/// Helpers on read-only character spans.
/// </summary>
public static class SpanExtensions
{
    /// <summary>
    /// Removes one pair of the quote character around the text; text not quoted at both ends is
    /// returned as it is.
    /// </summary>
    public static ReadOnlySpan<char> RemoveQuotesAsSpan(this ReadOnlySpan<char> text, char quote)
    {
        if (text.Length >= 2 && text[0] == quote && text[text.Length - 1] == quote)
            return text.Slice(1, text.Length - 2);
        return text;
    }

    /// <summary>
    /// Splits at the first separator. Without a separator, Left is the whole text and Right is empty.
    /// </summary>
    public static SplitAtAsSpanResult SplitAtAsSpan(this ReadOnlySpan<char> text, char separator)
    {
        int index = text.IndexOf(separator);
        return index < 0
            ? new SplitAtAsSpanResult(text, ReadOnlySpan<char>.Empty)
            : new SplitAtAsSpanResult(text.Slice(0, index), text.Slice(index + 1));
    }
}

/// <summary>
/// The two parts of a span split at a separator.
/// </summary>
public readonly ref struct SplitAtAsSpanResult
{
    public SplitAtAsSpanResult(ReadOnlySpan<char> left, ReadOnlySpan<char> right)
    {
        Left = left;
        Right = right;
    }

    /// <summary>
    /// The text before the separator.
    /// </summary>
    public ReadOnlySpan<char> Left { get; }

    /// <summary>
    /// The text after the separator; empty when there is none.
    /// </summary>
    public ReadOnlySpan<char> Right { get; }
}
