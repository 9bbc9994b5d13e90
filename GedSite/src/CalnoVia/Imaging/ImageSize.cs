namespace CalnoVia.Imaging;

/// <summary>
/// A width and height in pixels, used as the box an image is fitted into.
/// </summary>
public class ImageSize
{
    public ImageSize(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public int Width { get; }

    public int Height { get; }

    /// <summary>
    /// Gets the size of an image of the given size fitted into this box: the aspect ratio is kept
    /// and the image is never enlarged. A 2000x1000 image in a 200x200 box becomes 200x100. A box
    /// side of zero or less sets no limit on that side.
    /// </summary>
    public ImageSize ResizeShrinkOnly(int sourceWidth, int sourceHeight)
    {
        double scale = 1.0;
        if (Width > 0 && sourceWidth > Width)
            scale = Math.Min(scale, (double)Width / sourceWidth);
        if (Height > 0 && sourceHeight > Height)
            scale = Math.Min(scale, (double)Height / sourceHeight);
        if (scale >= 1.0)
            return new ImageSize(sourceWidth, sourceHeight);
        return new ImageSize(
            Math.Max(1, (int)Math.Round(sourceWidth * scale)),
            Math.Max(1, (int)Math.Round(sourceHeight * scale)));
    }

    public override string ToString() => $"{Width}x{Height}";
}
