using System.Reflection;
using CalnoVia.Utility;
using MetadataExtractor;
using MetadataExtractor.Formats.Bmp;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Gif;
using MetadataExtractor.Formats.Iptc;
using MetadataExtractor.Formats.Jpeg;
using MetadataExtractor.Formats.Png;
using MetadataExtractor.Formats.WebP;
using MetadataExtractor.Formats.Xmp;
using MetadataExtractor.Util;
using Directory = MetadataExtractor.Directory;

namespace CalnoVia.Imaging;

/// <summary>
/// The size, type and embedded caption and alt text of an image file. A file that is missing or
/// not an image gives <see cref="FileType.Unknown"/> and a size of 0x0.
/// </summary>
public class ImageMetadata
{
    private const string kNsDublinCore = "http://purl.org/dc/elements/1.1/";
    private const string kNsIptcCore = "http://iptc.org/std/Iptc4xmpCore/1.0/xmlns/";

    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    /// <summary>
    /// Reads the metadata of the image file.
    /// </summary>
    public ImageMetadata(string filePath)
    {
        FilePath = filePath;
        try
        {
            IReadOnlyList<Directory> directories;
            using (var stream = File.OpenRead(filePath))
            {
                FileType = FileTypeDetector.DetectFileType(stream);
                if (FileType == FileType.Unknown)
                    return;
                stream.Position = 0;
                directories = ImageMetadataReader.ReadMetadata(stream);
            }
            ReadSize(directories);
            Caption = FirstOf(
                directories.OfType<IptcDirectory>().FirstOrDefault()?.GetString(IptcDirectory.TagCaption),
                GetXmpText(directories, kNsDublinCore, "description"),
                directories.OfType<ExifIfd0Directory>().FirstOrDefault()?.GetString(ExifDirectoryBase.TagImageDescription));
            AltText = FirstOf(
                GetXmpText(directories, kNsIptcCore, "AltTextAccessibility"),
                GetXmpText(directories, kNsDublinCore, "title"),
                directories.OfType<IptcDirectory>().FirstOrDefault()?.GetString(IptcDirectory.TagObjectName));
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ImageProcessingException or ArgumentException or OutOfMemoryException)
        {
            log.Warn("Cannot read the image metadata of '{0}': {1}", filePath, ex.Message);
        }
    }

    /// <summary>
    /// The path the metadata was read from.
    /// </summary>
    public string FilePath { get; }

    public FileType FileType { get; } = FileType.Unknown;

    public int Width { get; private set; }

    public int Height { get; private set; }

    /// <summary>
    /// The embedded caption (IPTC caption, XMP description or EXIF image description); "" if none.
    /// </summary>
    public string Caption { get; } = string.Empty;

    /// <summary>
    /// The embedded alt text (XMP alt text, XMP title or IPTC object name); "" if none.
    /// </summary>
    public string AltText { get; } = string.Empty;

    private void ReadSize(IReadOnlyList<Directory> directories)
    {
        (Directory? directory, int widthTag, int heightTag) = FileType switch
        {
            FileType.Jpeg => (directories.OfType<JpegDirectory>().FirstOrDefault(), JpegDirectory.TagImageWidth, JpegDirectory.TagImageHeight),
            FileType.Png => (directories.OfType<PngDirectory>().FirstOrDefault(), PngDirectory.TagImageWidth, PngDirectory.TagImageHeight),
            FileType.Gif => (directories.OfType<GifHeaderDirectory>().FirstOrDefault(), GifHeaderDirectory.TagImageWidth, GifHeaderDirectory.TagImageHeight),
            FileType.Bmp => (directories.OfType<BmpHeaderDirectory>().FirstOrDefault(), BmpHeaderDirectory.TagImageWidth, BmpHeaderDirectory.TagImageHeight),
            FileType.WebP => (directories.OfType<WebPDirectory>().FirstOrDefault(), WebPDirectory.TagImageWidth, WebPDirectory.TagImageHeight),
            _ => ((Directory?)null, 0, 0),
        };
        if (directory is not null
            && directory.TryGetInt32(widthTag, out var width)
            && directory.TryGetInt32(heightTag, out var height))
        {
            Width = width;
            Height = Math.Abs(height);
            return;
        }

        // Other types (TIFF and the like) are measured by decoding the file.
        using var image = System.Drawing.Image.FromFile(FilePath);
        Width = image.Width;
        Height = image.Height;
    }

    private static string? GetXmpText(IReadOnlyList<Directory> directories, string ns, string name)
    {
        var xmp = directories.OfType<XmpDirectory>().FirstOrDefault()?.XmpMeta;
        if (xmp is null)
            return null;
        try
        {
            return xmp.GetLocalizedText(ns, name, string.Empty, "x-default")?.Value;
        }
        catch (XmpCore.XmpException)
        {
            return null;
        }
    }

    private static string FirstOf(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
                return value!.Trim();
        }
        return string.Empty;
    }
}
