namespace CalnoVia.Extensions;

/// <summary>
/// Holds the CalnoVia.Extensions namespace, which PageItemMakerAsync.cs and
/// PersonPageMakerAsync.cs import; no member they call lives here.
/// </summary>
internal static class ExtensionsNamespace
{
}
