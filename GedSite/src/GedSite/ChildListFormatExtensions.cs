namespace GedSite;

/// <summary>Tests of the child list format flags, and the flags of a setting value.</summary>
internal static class ChildListFormatExtensions
{
    /// <summary>
    /// "grid", "list" or "default", each optionally prefixed by "numbered-"; anything else is the
    /// default.
    /// </summary>
    public static ChildListFormat GetChildListFormat(this string value)
    {
        value ??= string.Empty;
        ChildListFormat numbered = 0;
        if (value.StartsWith("numbered-", StringComparison.Ordinal))
        {
            numbered = ChildListFormat.Numbered;
            value = value.Substring("numbered-".Length);
        }
        switch (value)
        {
            case "grid":
                return ChildListFormat.Grid | numbered;
            case "list":
                return ChildListFormat.List | numbered;
            default:
                return ChildListFormat.Default | numbered;
        }
    }

    public static bool IsDefault(this ChildListFormat format) => (format & ChildListFormat.Default) != 0;

    public static bool IsGrid(this ChildListFormat format) => (format & ChildListFormat.Grid) != 0;

    public static bool IsList(this ChildListFormat format) => (format & ChildListFormat.List) != 0;

    public static bool IsNumbered(this ChildListFormat format) => (format & ChildListFormat.Numbered) != 0;
}
