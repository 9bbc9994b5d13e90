using System.Drawing;
using System.Globalization;

namespace CalnoVia.Imaging;

/// <summary>
/// Writes smaller copies of images that are larger than the targets: an image wider or higher
/// than the target size is shrunk to fit, and a JPEG longer than the target length is saved at a
/// lower quality until it fits. Results are kept in the cache folder so later runs reuse them.
/// </summary>
public class OptimizeImage
{
    private static readonly long[] _qualities = { ImageFile.kJpegQuality, 75, 65, 55, 45 };

    private readonly string _outputFolder;

    public OptimizeImage(string outputFolder)
    {
        _outputFolder = outputFolder;
    }

    /// <summary>
    /// The largest file length in bytes; zero or less for no limit.
    /// </summary>
    public int TargetLength { get; init; }

    /// <summary>
    /// The largest width in pixels; zero or less for no limit.
    /// </summary>
    public int TargetWidth { get; init; }

    /// <summary>
    /// The largest height in pixels; zero or less for no limit.
    /// </summary>
    public int TargetHeight { get; init; }

    /// <summary>
    /// True when only JPEG files are optimized.
    /// </summary>
    public bool JpegOnly { get; init; }

    /// <summary>
    /// The folder that keeps optimized copies between runs; empty for none.
    /// </summary>
    public string CacheDirectory { get; init; } = string.Empty;

    /// <summary>
    /// Writes an optimized copy of the input image into the output folder, when it needs one.
    /// The result says whether it was written, and under which name and size.
    /// </summary>
    public OptimizeResults Optimize(string inputPath, string outputFileName)
    {
        var result = new OptimizeResults { FileName = outputFileName };
        var metadata = new ImageMetadata(inputPath);
        result.Width = metadata.Width;
        result.Height = metadata.Height;
        var isJpeg = metadata.FileType == MetadataExtractor.Util.FileType.Jpeg;
        var canOptimize = isJpeg || (!JpegOnly && ImageFile.KeepsFormat(Path.GetExtension(inputPath)));
        if (!canOptimize)
            return result;

        var sourceLength = new FileInfo(inputPath).Length;
        result.SourceLength = sourceLength;
        result.Length = sourceLength;
        var size = new ImageSize(TargetWidth, TargetHeight).ResizeShrinkOnly(metadata.Width, metadata.Height);
        var tooBig = size.Width != metadata.Width || size.Height != metadata.Height;
        var tooLong = isJpeg && TargetLength > 0 && sourceLength > TargetLength;
        if (!tooBig && !tooLong)
            return result;

        var outputPath = Path.Combine(_outputFolder, outputFileName);
        var cachePath = GetCachePath(inputPath, outputFileName);
        if (cachePath.Length > 0 && File.Exists(cachePath) && File.GetLastWriteTimeUtc(cachePath) >= File.GetLastWriteTimeUtc(inputPath))
        {
            Directory.CreateDirectory(_outputFolder);
            File.Copy(cachePath, outputPath, true);
        }
        else
        {
            Write(inputPath, outputPath, size, isJpeg);
            if (cachePath.Length > 0)
            {
                Directory.CreateDirectory(CacheDirectory);
                File.Copy(outputPath, cachePath, true);
            }
        }

        var length = new FileInfo(outputPath).Length;
        if (!tooBig && length >= sourceLength)
        {
            // Saving again made it no shorter, so the source is copied as it is instead.
            File.Delete(outputPath);
            return result;
        }
        result.Modified = true;
        result.Width = size.Width;
        result.Height = size.Height;
        result.Length = length;
        return result;
    }

    private void Write(string inputPath, string outputPath, ImageSize size, bool isJpeg)
    {
        Directory.CreateDirectory(_outputFolder);
        using var source = Image.FromFile(inputPath);
        using var bitmap = ImageFile.Draw(source, new Rectangle(0, 0, source.Width, source.Height), size.Width, size.Height);
        if (!isJpeg)
        {
            ImageFile.Save(bitmap, outputPath);
            return;
        }
        foreach (var quality in _qualities)
        {
            ImageFile.Save(bitmap, outputPath, quality);
            if (TargetLength <= 0 || new FileInfo(outputPath).Length <= TargetLength)
                break;
        }
    }

    /// <summary>
    /// The cache file of the input at these targets; "" when there is no cache folder.
    /// </summary>
    private string GetCachePath(string inputPath, string outputFileName)
    {
        if (string.IsNullOrEmpty(CacheDirectory))
            return string.Empty;
        var key = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}",
            Path.GetFullPath(inputPath), TargetWidth, TargetHeight, TargetLength);
        return Path.Combine(CacheDirectory, ImageFile.GetStableHash(key).ToString("x8", CultureInfo.InvariantCulture) + "-" + outputFileName);
    }
}
