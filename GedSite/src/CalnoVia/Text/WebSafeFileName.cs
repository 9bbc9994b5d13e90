using System.Globalization;
using System.IO;
using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Makes file names safe to use in URLs.
/// </summary>
public static class WebSafeFileName
{
    /// <summary>
    /// Keeps ASCII letters, digits, '-', '_' and '.'; accented letters lose their accents, white
    /// space becomes '-', and any other character becomes '_'. "Jöhn Smith (1).JPG" gives
    /// "John-Smith-_1_.JPG".
    /// </summary>
    public static string SafeName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
            return fileName;
        string decomposed = fileName.Normalize(NormalizationForm.FormD);
        var sb = new StringBuilder(decomposed.Length);
        foreach (char c in decomposed)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
                continue;
            if (c is >= 'a' and <= 'z' or >= 'A' and <= 'Z' or >= '0' and <= '9' or '-' or '_' or '.')
                sb.Append(c);
            else if (char.IsWhiteSpace(c))
                sb.Append('-');
            else
                sb.Append('_');
        }
        return sb.ToString();
    }
}
