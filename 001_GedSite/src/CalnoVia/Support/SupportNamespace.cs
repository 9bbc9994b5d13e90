namespace CalnoVia.Support;

/// <summary>
/// Holds the CalnoVia.Support namespace, which BoxPedigree imports but uses nothing from.
/// </summary>
internal static class SupportNamespace
{
}
