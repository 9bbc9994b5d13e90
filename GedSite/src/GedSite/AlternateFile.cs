namespace GedSite;

/// <summary>Finds an exhibit file that is not where the database says.</summary>
internal interface IAlternateFile
{
    /// <summary>The path where the file is, or the path given when no other is found.</summary>
    string GetFilePath(string filePath);
}

/// <summary>
/// Looks for a missing file by name in the "exhibits.alternate-folder" setting's folder (relative
/// to the database's folder when not rooted).
/// </summary>
internal sealed class AlternateFile : IAlternateFile
{
    private readonly string _folder;

    public AlternateFile(string alternateFolder, string? databaseFolder)
    {
        _folder = string.IsNullOrEmpty(alternateFolder) || Path.IsPathRooted(alternateFolder) || string.IsNullOrEmpty(databaseFolder)
            ? alternateFolder ?? string.Empty
            : Path.Combine(databaseFolder, alternateFolder);
    }

    public string GetFilePath(string filePath)
    {
        if (string.IsNullOrEmpty(filePath) || File.Exists(filePath) || _folder.Length == 0)
        {
            return filePath;
        }
        string alternate = Path.Combine(_folder, Path.GetFileName(filePath.Replace('\\', '/')));
        return File.Exists(alternate) ? alternate : filePath;
    }
}
