namespace CalnoVia.Utility;

/// <summary>
/// Small helpers on values other than strings.
/// </summary>
public static class OtherExtensions
{
    /// <summary>
    /// "1" for true and "0" for false, the form kept in the settings files.
    /// </summary>
    public static string ZeroOrOne(this bool value)
    {
        return value ? "1" : "0";
    }

    /// <summary>
    /// The suffix when the count is not 1 ("change" + 2.Plural("s") gives "changes"), else "".
    /// </summary>
    public static string Plural(this int count, string suffix)
    {
        return count == 1 ? string.Empty : suffix;
    }
}
