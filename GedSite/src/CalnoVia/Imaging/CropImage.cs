using System.Drawing;

namespace CalnoVia.Imaging;

/// <summary>
/// Writes the cropped part of an image to a file.
/// </summary>
public static class CropImage
{
    /// <summary>
    /// Writes the area of the source image (in the source's pixels, clipped to the image) to the
    /// destination path, in the format its extension names. With no area the whole image is
    /// written.
    /// </summary>
    public static void ToFile(string sourcePath, Rectangle? area, string destPath)
    {
        using var source = Image.FromFile(sourcePath);
        var bounds = new Rectangle(0, 0, source.Width, source.Height);
        var crop = area.HasValue ? Rectangle.Intersect(bounds, area.Value) : bounds;
        if (crop.Width <= 0 || crop.Height <= 0)
            crop = bounds;
        var folder = Path.GetDirectoryName(destPath);
        if (!string.IsNullOrEmpty(folder))
            Directory.CreateDirectory(folder);
        using var cropped = ImageFile.Draw(source, crop, crop.Width, crop.Height);
        ImageFile.Save(cropped, destPath);
    }
}
