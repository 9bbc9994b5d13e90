namespace CalnoVia.Utility;

/// <summary>
/// The layout asked of a parts formatter.
/// </summary>
public enum PartsFormatType
{
    None,
    Normal,
    Closed,
    Full,
    Inner,
    SurnameFirst,
    SortTogetherAlphabetically,
    SortByNames,
    Source,
    ShortSource,
    FullSource,
}
