namespace CalnoVia.Text;

public static partial class StringExtensions
{
    /// <summary>
    /// The text when the string is not empty, else "": "1850".NotEmpty(", ") gives ", ".
    /// </summary>
    public static string NotEmpty(this string? value, string text)
    {
        return string.IsNullOrEmpty(value) ? string.Empty : text;
    }
}
