namespace CalnoVia.Imaging;

/// <summary>
/// How <see cref="CalnoVia.Html.HtmlImage"/> writes an image: its link, lightbox and buttons.
/// </summary>
public class ImageOptions
{
    /// <summary>
    /// True when the image may shrink to fit its container (the image's scale class is written).
    /// </summary>
    public bool AllowScaling { get; set; }

    /// <summary>
    /// The prefix of the CSS classes written, e.g. "gs".
    /// </summary>
    public string ClassPrefix { get; set; } = "gs";

    /// <summary>
    /// The page the image links to; empty for no link.
    /// </summary>
    public string LinkHRef { get; set; } = string.Empty;

    /// <summary>
    /// True when the image is one of a gallery, so that the lightbox steps through the gallery.
    /// </summary>
    public bool InGallery { get; set; }

    /// <summary>
    /// The id of the open button; empty for none.
    /// </summary>
    public string OpenButtonID { get; set; } = string.Empty;

    /// <summary>
    /// True when the full-size image can be opened in a lightbox.
    /// </summary>
    public bool ShowLightbox { get; set; }

    /// <summary>
    /// True when the img element gets no width and height attributes.
    /// </summary>
    public bool SuppressImageDimensions { get; set; }

    /// <summary>
    /// The alt text; when empty the image's own alt text is used.
    /// </summary>
    public string AltText { get; set; } = string.Empty;
}
