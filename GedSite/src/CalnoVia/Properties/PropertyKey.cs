namespace CalnoVia.Properties;

/// <summary>
/// Builds setting keys.
/// </summary>
public static class PropertyKey
{
    /// <summary>
    /// Joins a group and a property name with a dot; the parts are joined into the name, so
    /// Combine("pageset-x", "override-", "extra-css") gives "pageset-x.override-extra-css".
    /// </summary>
    public static string Combine(string group, params string[] parts)
        => group + "." + string.Concat(parts);
}
