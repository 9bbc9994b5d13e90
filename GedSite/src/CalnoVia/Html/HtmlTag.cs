namespace CalnoVia.Html;

/// <summary>
/// Element names.
/// </summary>
public static class HtmlTag
{
    public const string A = "a";
    public const string Div = "div";
    public const string Script = "script";
}
