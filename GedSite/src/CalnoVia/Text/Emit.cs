using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Writes parts of a text into a builder, skipping empty parts together with their prefixes and
/// separators. A prefix or separator is written only before a part that is not empty and only
/// when something has already been written.
/// </summary>
public class Emit
{
    private readonly StringBuilder _sb;
    private readonly int _start;

    public Emit(StringBuilder sb)
    {
        _sb = sb;
        _start = sb.Length;
    }

    private bool HasText => _sb.Length > _start;

    /// <summary>
    /// Writes the part when it is not empty.
    /// </summary>
    public void Append(string? part)
    {
        if (!string.IsNullOrEmpty(part))
            _sb.Append(part);
    }

    /// <summary>
    /// Writes the prefix and part when the part is not empty; the prefix only after earlier text.
    /// </summary>
    public void Append(string prefix, string? part)
    {
        Append(prefix, string.Empty, part, string.Empty);
    }

    /// <summary>
    /// Writes prefix, before, part and after when the part is not empty; the prefix only after
    /// earlier text.
    /// </summary>
    public void Append(string prefix, string before, string? part, string after)
    {
        if (string.IsNullOrEmpty(part))
            return;
        if (HasText)
            _sb.Append(prefix);
        _sb.Append(before).Append(part).Append(after);
    }

    /// <summary>
    /// Writes separator, before, part and after when the part is not empty (the separator only
    /// after earlier text) and returns the separator to use next: nextSeparator when the part was
    /// written, else the separator unchanged.
    /// </summary>
    public string Append(string separator, string nextSeparator, string before, string? part, string after)
    {
        if (string.IsNullOrEmpty(part))
            return separator;
        Append(separator, before, part, after);
        return nextSeparator;
    }
}
