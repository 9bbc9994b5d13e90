using System.Text.RegularExpressions;
using CalnoVia.Imaging;

namespace CalnoVia.Html;

/// <summary>
/// An image as a page shows it: the img element with its size, alt and title, an optional link
/// or lightbox, the open and link buttons, and the container with the caption.
/// </summary>
public class HtmlImage : IHtmlImage
{
    private static readonly Regex _areaHRefRegex = new("href=\"([^\"]*)\"", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static int _mapNumber;

    /// <summary>
    /// Creates an image whose details are all set afterwards.
    /// </summary>
    public HtmlImage()
    {
    }

    /// <summary>
    /// Creates an image with the size and alt text read from the file.
    /// </summary>
    public HtmlImage(string filePath)
    {
        var metadata = new ImageMetadata(filePath);
        Width = metadata.Width;
        Height = metadata.Height;
        AltAttribute = metadata.AltText;
    }

    public string Caption { get; set; } = string.Empty;

    public string Note { get; set; } = string.Empty;

    /// <summary>
    /// The class of the caption's div.
    /// </summary>
    public string CaptionClass { get; set; } = string.Empty;

    /// <summary>
    /// The classes of the container's div.
    /// </summary>
    public string ContainerClass { get; set; } = string.Empty;

    /// <summary>
    /// The class of an img element that may shrink to fit (see <see cref="ImageOptions.AllowScaling"/>).
    /// </summary>
    public string ScaleClass { get; set; } = string.Empty;

    public string AltAttribute { get; set; } = string.Empty;

    public string TitleAttribute { get; set; } = string.Empty;

    /// <inheritdoc/>
    public string HRef { get; set; } = string.Empty;

    /// <inheritdoc/>
    public string FullSizeHRef { get; set; } = string.Empty;

    public int Width { get; set; }

    public int Height { get; set; }

    /// <inheritdoc/>
    public string ReferenceLinks { get; set; } = string.Empty;

    /// <summary>
    /// The area elements of the image's map; empty for none. Their hrefs go through
    /// <see cref="ImageMapLinkResolver"/>.
    /// </summary>
    public string ImageMap { get; set; } = string.Empty;

    /// <summary>
    /// Turns an href of the image map (e.g. "p#123") into the href written.
    /// </summary>
    public Func<string, string?>? ImageMapLinkResolver { get; set; }

    /// <summary>
    /// Writes the container div (sized to the image) with the buttons, the image and the caption.
    /// </summary>
    public void AddContainerTag(HtmlBuilder html, ImageOptions options)
    {
        html.TagOpen("div", HtmlUtility.GetClassAttribute(ContainerClass),
            Width > 0 ? HtmlUtility.GetStyleAttribute("width:" + Width + "px") : string.Empty);
        AddButtons(html, options);
        AddImageTag(html, options);
        if (!string.IsNullOrEmpty(Caption))
            html.TagOpen("div", HtmlUtility.GetClassAttribute(CaptionClass)).Append(Caption).TagClose();
        html.TagClose();
    }

    /// <summary>
    /// Writes the image element in a link: to <see cref="ImageOptions.LinkHRef"/> when there is one
    /// (opened in the lightbox when the image is in a gallery), else to the full-size image in the
    /// lightbox when <see cref="ImageOptions.ShowLightbox"/>, else with no link.
    /// </summary>
    public void AddImageTag(HtmlBuilder html, ImageOptions options)
    {
        var lightboxClass = options.ClassPrefix + "-lightbox";
        var hasLink = true;
        if (!string.IsNullOrEmpty(options.LinkHRef))
            html.TagOpenStart("a").AttributeHRef(options.LinkHRef).AttributeClass(options.InGallery ? lightboxClass : string.Empty).TagOpenEnd();
        else if (options.ShowLightbox)
            html.TagOpenStart("a").AttributeHRef(GetFullSizeHRef()).AttributeClass(lightboxClass).TagOpenEnd();
        else
            hasLink = false;
        WriteImage(html, options.AltText.Length > 0 ? options.AltText : AltAttribute,
            options.AllowScaling ? ScaleClass : string.Empty, options.SuppressImageDimensions);
        if (hasLink)
            html.TagClose();
    }

    /// <summary>
    /// Writes the image element alone; <paramref name="plain"/> writes it with no class.
    /// </summary>
    public void AddImageTag(HtmlBuilder html, bool plain)
    {
        WriteImage(html, AltAttribute, plain ? string.Empty : ScaleClass, false);
    }

    /// <summary>
    /// Writes the open button over the image, which shows the full-size image: in the lightbox when
    /// <see cref="ImageOptions.ShowLightbox"/> and the image itself links elsewhere, or as a plain
    /// link when the options give the button an id. Nothing is written otherwise.
    /// </summary>
    public void AddButtons(HtmlBuilder html, ImageOptions options)
    {
        var lightbox = options.ShowLightbox && !string.IsNullOrEmpty(options.LinkHRef);
        if (!lightbox && string.IsNullOrEmpty(options.OpenButtonID))
            return;
        var button = options.ClassPrefix + "-button";
        html.TagOpen("div", HtmlUtility.GetClassAttribute(options.ClassPrefix + "-buttons"));
        html.TagOpenStart("a")
            .AttributeId(options.OpenButtonID)
            .AttributeClass(button, button + "-open", lightbox ? options.ClassPrefix + "-lightbox" : string.Empty)
            .AttributeHRef(GetFullSizeHRef());
        var title = HtmlUtility.GetPageTitleValue(Caption);
        if (title.Length > 0)
            html.AttributeTitle(title);
        html.TagOpenEnd().TagClose();
        html.TagClose();
    }

    private string GetFullSizeHRef() => FullSizeHRef.Length > 0 ? FullSizeHRef : HRef;

    private void WriteImage(HtmlBuilder html, string alt, string cssClass, bool suppressDimensions)
    {
        var mapName = ImageMap.Length > 0 ? "gs-map" + Interlocked.Increment(ref _mapNumber) : string.Empty;
        html.TagOpenStart("img").AttributeSrc(HRef);
        if (!suppressDimensions && Width > 0 && Height > 0)
            html.Attribute("width", Width).Attribute("height", Height);
        html.Attribute("alt", alt);
        if (!string.IsNullOrEmpty(TitleAttribute))
            html.AttributeTitle(TitleAttribute);
        html.AttributeClass(cssClass);
        if (mapName.Length > 0)
            html.Attribute("usemap", "#" + mapName);
        html.TagOpenEnd();
        if (mapName.Length > 0)
            html.TagOpen("map", HtmlUtility.GetAttribute("name", mapName)).Append(ResolveMapLinks(ImageMap)).TagClose();
    }

    private string ResolveMapLinks(string areas)
    {
        if (ImageMapLinkResolver is null)
            return areas;
        return _areaHRefRegex.Replace(areas, m => "href=\"" + (ImageMapLinkResolver(m.Groups[1].Value) ?? m.Groups[1].Value) + "\"");
    }
}
