using System.Text;
using CalnoVia.Text;

namespace GedSite;

internal static class StringUtilities
{
    /// <summary>
    /// Replacement starts at startIndex so text already in the builder before it is left untouched.
    /// </summary>
    public static void ReplaceNewLinesWithBreak(StringBuilder sb, int startIndex)
    {
        // Right-to-left blocks rely on their own newlines for paragraph breaks, so the whole range
        // is left unchanged if one is present.
        if (sb.IndexOf("<div class=\"gs-rt ", startIndex) != -1)
        {
            // Skip replacement of new lines if the citation text contains a right-to-left div tag.
            // This will fix the ability to insert line breaks within a paragraph while maintaining
            // the functionality of paragraph breaks for RTL text.
            return;
        }
        sb.Replace(Environment.NewLine, "<br/>", startIndex, sb.Length - startIndex);
    }

    public static string ReplaceNewLinesWithBreak(string s)
    {
        if (s.IndexOf("<div class=\"gs-rt ") != -1)
        {
            return s;
        }
        return s.Replace(Environment.NewLine, "<br/>");
    }
}
