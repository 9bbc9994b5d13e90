namespace CalnoVia.Html;

/// <summary>
/// Finds the image file that an image code (its short name) stands for.
/// </summary>
public static class ImageCode
{
    private static readonly string[] _extensions = { ".png", ".jpg", ".jpeg", ".gif", ".svg", ".webp", ".bmp" };

    /// <summary>
    /// Gets the path of the image in the folder whose name without extension is the code, or ""
    /// when there is none.
    /// </summary>
    public static string GetFilePath(string folder, string imageCode)
    {
        if (string.IsNullOrEmpty(imageCode) || !Directory.Exists(folder))
            return string.Empty;
        foreach (var extension in _extensions)
        {
            var path = Path.Combine(folder, imageCode + extension);
            if (File.Exists(path))
                return path;
        }
        return string.Empty;
    }
}
