using System.Text;

namespace CalnoVia.Utility;

/// <summary>
/// Formats a set of named parts, such as a name or a source, into text.
/// </summary>
public interface IPartsFormat
{
    /// <summary>
    /// The formatter's name.
    /// </summary>
    string Name { get; }

    string Format(INamedParts parts);

    string Format(INamedParts parts, PartsFormatType formatType);

    StringBuilder Format(StringBuilder sb, INamedParts parts);

    StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType);
}
