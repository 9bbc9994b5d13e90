namespace CalnoVia.Utility;

/// <summary>
/// A set of named text parts. Part names are compared ignoring case.
/// </summary>
public class NamedParts : INamedParts
{
    private readonly Dictionary<string, string> _parts = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Gets the part with the name ("" when there is none) or sets it.
    /// </summary>
    public string this[string partName]
    {
        get => _parts.TryGetValue(partName, out var value) ? value : string.Empty;
        set => _parts[partName] = value ?? string.Empty;
    }
}
