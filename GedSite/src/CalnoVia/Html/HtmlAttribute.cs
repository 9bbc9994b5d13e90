/*
 * Holds lowercase HTML attribute names as string constants for code to share.
 */
namespace CalnoVia.Html;

/// <summary>
/// Attribute names.
/// </summary>
public static class HtmlAttribute
{
    public const string Id = "id";
    public const string Src = "src";
    public const string Style = "style";
}
