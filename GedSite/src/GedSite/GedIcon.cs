namespace GedSite;

/// <summary>
/// The icon shown for an exhibit linked rather than shown, by the kind of its file; the icons are
/// shared theme graphics, copied to the output's styles folder.
/// </summary>
internal static class GedIcon
{
    private static readonly Dictionary<string, string> _icons = new(StringComparer.OrdinalIgnoreCase)
    {
        [".url"] = "gs-icon-link.png",
        [".htm"] = "gs-icon-text.png",
        [".html"] = "gs-icon-text.png",
        [".txt"] = "gs-icon-text.png",
        [".rtf"] = "gs-icon-text.png",
        [".pdf"] = "gs-icon-document.png",
        [".doc"] = "gs-icon-document.png",
        [".docx"] = "gs-icon-document.png",
        [".jpg"] = "gs-icon-image.png",
        [".jpeg"] = "gs-icon-image.png",
        [".png"] = "gs-icon-image.png",
        [".gif"] = "gs-icon-image.png",
        [".bmp"] = "gs-icon-image.png",
        [".tif"] = "gs-icon-image.png",
        [".tiff"] = "gs-icon-image.png",
        [".mp3"] = "gs-icon-audio.png",
        [".wav"] = "gs-icon-audio.png",
        [".wma"] = "gs-icon-audio.png",
        [".mp4"] = "gs-icon-video.png",
        [".avi"] = "gs-icon-video.png",
        [".mov"] = "gs-icon-video.png",
        [".wmv"] = "gs-icon-video.png",
    };

    /// <summary>
    /// The icon's file name for a file name or an extension (".url" for a web link); any other
    /// kind gets the general file icon.
    /// </summary>
    public static string GetIconFilename(string fileName)
    {
        string extension = fileName.StartsWith(".", StringComparison.Ordinal) ? fileName : Path.GetExtension(fileName);
        return _icons.TryGetValue(extension, out string? icon) ? icon : "gs-icon-file.png";
    }
}
