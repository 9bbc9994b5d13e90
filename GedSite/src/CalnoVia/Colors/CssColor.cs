using System.Drawing;
using System.Globalization;

namespace CalnoVia.Colors;

/// <summary>
/// Turns the colour values stored in the settings into CSS colour values.
/// </summary>
public static class CssColor
{
    /// <summary>
    /// Gets the <c>#rrggbb</c> form of a CSS colour name; any other value (hex, rgb(), an unknown
    /// name) is returned as it is.
    /// </summary>
    public static string ColorNameToHex(string? color)
    {
        var value = (color ?? string.Empty).Trim();
        if (value.Length == 0 || !IsName(value))
            return value;
        var named = Color.FromName(value);
        if (!named.IsKnownColor || named.IsSystemColor || named.A == 0)
            return value;
        return ToHex(named);
    }

    /// <summary>
    /// Gets a CSS colour value from a stored colour: a CSS value (hex, rgb(), hsl(), a name) is
    /// returned as it is, a whole number is read as an ARGB value, and "r,g,b" or "a,r,g,b" become
    /// <c>#rrggbb</c> (or <c>rgba()</c> when not opaque).
    /// </summary>
    public static string ColorValue(string? value)
    {
        var text = (value ?? string.Empty).Trim();
        if (text.Length == 0 || text.StartsWith("#", StringComparison.Ordinal) || text.IndexOf('(') >= 0 || IsName(text))
            return text;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var argb))
            return ToCss(Color.FromArgb(argb));
        var parts = text.Split(',');
        if (parts.Length is 3 or 4)
        {
            var numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]) || numbers[i] < 0 || numbers[i] > 255)
                    return text;
            }
            return ToCss(parts.Length == 3
                ? Color.FromArgb(numbers[0], numbers[1], numbers[2])
                : Color.FromArgb(numbers[0], numbers[1], numbers[2], numbers[3]));
        }
        return text;
    }

    private static bool IsName(string text)
    {
        foreach (var c in text)
        {
            if (!char.IsLetter(c))
                return false;
        }
        return true;
    }

    private static string ToCss(Color color)
    {
        if (color.A == 255)
            return ToHex(color);
        return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.###})", color.R, color.G, color.B, color.A / 255.0);
    }

    private static string ToHex(Color color)
    {
        return string.Format(CultureInfo.InvariantCulture, "#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
    }
}
