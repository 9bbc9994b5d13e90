using System.Globalization;

namespace CalnoVia.Imaging;

/// <summary>
/// What <see cref="OptimizeImage.Optimize"/> did with one image.
/// </summary>
public class OptimizeResults
{
    /// <summary>
    /// True when a smaller copy was written; false when the image is to be copied as it is.
    /// </summary>
    public bool Modified { get; internal set; }

    /// <summary>
    /// The file name written in the output folder.
    /// </summary>
    public string FileName { get; internal set; } = string.Empty;

    public int Width { get; internal set; }

    public int Height { get; internal set; }

    /// <summary>
    /// The length in bytes of the source and of the file written.
    /// </summary>
    public long SourceLength { get; internal set; }

    public long Length { get; internal set; }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}x{1}, {2:N0} => {3:N0} bytes", Width, Height, SourceLength, Length);
    }
}
