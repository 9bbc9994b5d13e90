namespace CalnoVia.Imaging;

/// <summary>
/// The companion text file of an image: a .htm, .html or .txt file with the image's base name in
/// the same folder.
/// </summary>
public class AssociatedText
{
    private static readonly string[] _extensions = { ".htm", ".html", ".txt" };

    /// <summary>
    /// Finds and reads the companion file of the image, if there is one.
    /// </summary>
    public AssociatedText(string imagePath)
    {
        var folder = Path.GetDirectoryName(imagePath) ?? string.Empty;
        var baseName = Path.GetFileNameWithoutExtension(imagePath);
        foreach (var extension in _extensions)
        {
            var path = Path.Combine(folder, baseName + extension);
            if (File.Exists(path))
            {
                FullPath = path;
                Text = File.ReadAllText(path);
                return;
            }
        }
    }

    /// <summary>
    /// The text of the companion file; empty when there is none.
    /// </summary>
    public string Text { get; } = string.Empty;

    /// <summary>
    /// The full path of the companion file; empty when there is none.
    /// </summary>
    public string FullPath { get; } = string.Empty;
}
