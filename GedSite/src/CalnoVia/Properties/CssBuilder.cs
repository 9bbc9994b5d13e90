using System.Text;

namespace CalnoVia.Properties;

/// <summary>
/// Writes CSS rules into a StringBuilder for the scripts that make a site's CSS (the layout
/// scripts): selectors get the SelectorPrefix.
/// </summary>
public class CssBuilder
{
    private readonly StringBuilder _sb;
    private int _openSelectors;

    public CssBuilder(PropertiesContext propertiesContext, StringBuilder sb)
    {
        _sb = sb;
    }

    /// <summary>
    /// Put before each selector of a rule, e.g. "body.gs-pageset-default ".
    /// </summary>
    public string SelectorPrefix { get; set; } = string.Empty;

    /// <summary>
    /// True when every opened selector has been closed.
    /// </summary>
    public bool SelectorOpenCloseIsBalanced => _openSelectors == 0;

    public void Comment(string text) => _sb.Append("/* ").Append(text).AppendLine(" */");

    /// <summary>
    /// Opens a rule; each comma-separated selector gets the prefix.
    /// </summary>
    public void SelectorOpen(string selector)
    {
        var selectors = selector.Split(',').Select(s => SelectorPrefix + s.Trim());
        _sb.Append(string.Join(", ", selectors)).AppendLine(" {");
        _openSelectors++;
    }

    public void SelectorClose()
    {
        _sb.AppendLine("}");
        _openSelectors--;
    }

    /// <summary>
    /// Writes "name: value;"; an empty value writes nothing.
    /// </summary>
    public void Property(string name, string value)
    {
        if (string.IsNullOrEmpty(value))
            return;
        _sb.Append('\t').Append(name).Append(": ").Append(value).AppendLine(";");
    }

    /// <summary>
    /// Writes CSS text as it is.
    /// </summary>
    public void Append(string css) => _sb.Append(css);

    public void AppendLine(string css) => _sb.AppendLine(css);
}
