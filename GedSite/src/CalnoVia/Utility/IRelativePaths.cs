using System.IO;

namespace CalnoVia.Utility;

/// <summary>
/// The input, output and cache folders of a site and the paths and URLs relative to them.
/// </summary>
public interface IRelativePaths
{
    string InputFolder();

    string InputFolder(string subfolder);

    string OutputFolder();

    string OutputFolder(string subfolder);

    string OutputFile(string filename);

    string OutputFile(string subfolder, string filename);

    string CacheFolder();

    /// <summary>
    /// The URL of a file under the output or input folder, relative to a page one folder deep;
    /// "" when the file is under neither.
    /// </summary>
    string RelativeUrl(string filepath);

    /// <summary>
    /// The path of a file relative to the output or input folder; "" when it is under neither.
    /// </summary>
    string RelativePath(string filepath);
}

/// <summary>
/// Helpers on <see cref="IRelativePaths"/>.
/// </summary>
public static class RelativePathsExtensions
{
    /// <summary>
    /// The folder, relative to the input folder, that holds the file ("ui" for
    /// "&lt;input&gt;/ui/a.jpg"); "" when the file is not inside a subfolder of the input folder.
    /// </summary>
    public static string GetSubfolder(this IRelativePaths paths, string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            return string.Empty;
        string folder = Path.GetDirectoryName(filePath.Replace('\\', Path.DirectorySeparatorChar)) ?? string.Empty;
        string inputFolder = paths.InputFolder() ?? string.Empty;
        string relative = DirectoryUtility.TryGetRelativePath(inputFolder, folder);
        return relative.Replace('/', Path.DirectorySeparatorChar);
    }
}
