namespace CalnoVia.Text;

/// <summary>
/// The two parts of a string split once at a separator.
/// </summary>
public readonly struct SplitOnceResult
{
    public SplitOnceResult(string before, string after)
    {
        Before = before;
        After = after;
    }

    /// <summary>
    /// The text before the separator, or the whole text when there is none.
    /// </summary>
    public string Before { get; }

    /// <summary>
    /// The text after the separator, or "" when there is none.
    /// </summary>
    public string After { get; }
}
