using XBaseReader;

namespace CalnoVia.Text;

/// <summary>
/// String helpers used across the program.
/// </summary>
public static partial class StringExtensions
{
    /// <summary>
    /// Compares two strings ordinally, ignoring case; two nulls are equal.
    /// </summary>
    public static bool EqualsIgnoreCase(this string? value, string? other)
    {
        return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Puts the prefix before a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Wrap(this string? value, string prefix)
    {
        return Wrap(value, prefix, string.Empty);
    }

    /// <summary>
    /// Puts the prefix and suffix around a value that is not empty; an empty value gives "".
    /// </summary>
    public static string Wrap(this string? value, string prefix, string suffix)
    {
        return XBaseExtensions.Wrap(value!, prefix, suffix);
    }
}
