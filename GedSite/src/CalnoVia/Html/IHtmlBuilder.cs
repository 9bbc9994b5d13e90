using System.Text;

namespace CalnoVia.Html;

/// <summary>
/// The part of <see cref="HtmlBuilder"/> that pages and page templates write through.
/// </summary>
public interface IHtmlBuilder
{
    /// <summary>
    /// The buffer the output is written into.
    /// </summary>
    StringBuilder StringBuilder { get; }

    /// <summary>
    /// True when void elements are closed XHTML style (<c>&lt;br /&gt;</c>).
    /// </summary>
    bool IsXHtml { get; set; }

    /// <summary>
    /// Appends raw text.
    /// </summary>
    IHtmlBuilder Append(string? text);

    /// <summary>
    /// Writes an open tag with pre-formatted attributes.
    /// </summary>
    IHtmlBuilder TagOpen(string name, params string[] attributes);

    /// <summary>
    /// Closes the element opened last.
    /// </summary>
    IHtmlBuilder TagClose();
}
