using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// A table of strings written once into a script, which the other data refers to by index (for
/// names that many people share).
/// </summary>
public class JsonStringCollection
{
    private readonly Dictionary<string, int> _indexes = new(StringComparer.Ordinal);
    private readonly List<string> _strings = new();

    /// <summary>
    /// The number of strings in the table.
    /// </summary>
    public int Count => _strings.Count;

    /// <summary>
    /// Gets the index of the string, adding it to the table the first time.
    /// </summary>
    public int Add(string? text)
    {
        text ??= string.Empty;
        if (!_indexes.TryGetValue(text, out var index))
        {
            index = _strings.Count;
            _strings.Add(text);
            _indexes.Add(text, index);
        }
        return index;
    }

    /// <summary>
    /// Writes the prefix and the table as an array of strings, e.g. <c>x.strings=["Smith","Ann"];</c>.
    /// A prefix that ends with '=' makes a statement, which is ended with ';'; any other prefix
    /// (such as "," before a function argument) is followed by the array alone.
    /// </summary>
    public void WriteStrings(TextWriter writer, string prefix)
    {
        var sb = new StringBuilder(prefix).Append('[');
        for (int i = 0; i < _strings.Count; i++)
        {
            if (i > 0)
                sb.Append(',');
            sb.JsonAppend(_strings[i]);
        }
        sb.Append(']');
        if (prefix.EndsWith("=", StringComparison.Ordinal))
            sb.Append(';');
        writer.Write(sb.ToString());
    }
}
