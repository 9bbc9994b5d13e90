using System.IO;

namespace CalnoVia.Utility;

/// <summary>
/// Folder path helpers.
/// </summary>
public static class DirectoryUtility
{
    /// <summary>
    /// The path relative to the base folder, with forward slashes, or "" when the path is not
    /// inside the base folder.
    /// </summary>
    public static string TryGetRelativePath(string basePath, string path)
    {
        if (string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(path))
            return string.Empty;
        string root = Normalize(basePath).TrimEnd('/') + "/";
        string full = Normalize(path);
        if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            return string.Empty;
        return full.Substring(root.Length);
    }

    private static string Normalize(string path)
    {
        return path.Replace('\\', '/');
    }
}
