namespace CalnoVia.Utility;

/// <summary>
/// Text parts looked up by name, such as the "Given" and "Surname" parts of a name.
/// </summary>
public interface INamedParts
{
    /// <summary>
    /// The part with the name, or "" when there is no such part.
    /// </summary>
    string this[string partName] { get; }
}
