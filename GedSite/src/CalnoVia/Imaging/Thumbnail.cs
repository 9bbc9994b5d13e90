using System.Drawing;
using System.Globalization;

namespace CalnoVia.Imaging;

/// <summary>
/// Makes the resized copies of images that pages show in place of the full image.
/// </summary>
public static class Thumbnail
{
    /// <summary>
    /// Writes a copy of the image resized to the size into the thumbnail folder and returns its
    /// file name. The name comes from the source path and the size, so an existing thumbnail that
    /// is newer than its source is used again.
    /// </summary>
    public static string Create(string sourcePath, string thumbFolder, ImageSize size)
    {
        var extension = Path.GetExtension(sourcePath);
        var fileName = string.Format(CultureInfo.InvariantCulture, "{0}-{1}x{2}-{3:x8}{4}",
            Path.GetFileNameWithoutExtension(sourcePath), size.Width, size.Height,
            ImageFile.GetStableHash(Path.GetFullPath(sourcePath)),
            ImageFile.KeepsFormat(extension) ? extension.ToLowerInvariant() : ".jpg");
        var thumbPath = Path.Combine(thumbFolder, fileName);
        if (File.Exists(thumbPath) && File.GetLastWriteTimeUtc(thumbPath) >= File.GetLastWriteTimeUtc(sourcePath))
            return fileName;

        Directory.CreateDirectory(thumbFolder);
        using var source = Image.FromFile(sourcePath);
        using var thumb = ImageFile.Draw(source, new Rectangle(0, 0, source.Width, source.Height),
            Math.Max(1, size.Width), Math.Max(1, size.Height));
        ImageFile.Save(thumb, thumbPath);
        return fileName;
    }
}
