namespace CalnoVia.Html;

/// <summary>
/// The image of a page (an image exhibit's own page), as page templates and scripts see it.
/// </summary>
public interface IHtmlImage
{
    string Caption { get; }

    string Note { get; }

    /// <summary>
    /// The src of the image shown.
    /// </summary>
    string HRef { get; }

    /// <summary>
    /// The full-size image that the lightbox and links open.
    /// </summary>
    string FullSizeHRef { get; }

    int Width { get; }

    int Height { get; }

    /// <summary>
    /// The HTML list of the pages that refer to the image.
    /// </summary>
    string ReferenceLinks { get; }

    string AltAttribute { get; }

    string TitleAttribute { get; }

    /// <summary>
    /// Writes the image element (with its image map, if any) and no link.
    /// </summary>
    void AddImageTag(HtmlBuilder html, bool plain);
}
