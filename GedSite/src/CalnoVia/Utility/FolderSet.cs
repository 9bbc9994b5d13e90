namespace CalnoVia.Utility;

/// <summary>
/// An ordered list of folders searched for files and subfolders; the first folder that has the
/// name wins. Names may use either path separator.
/// </summary>
public class FolderSet
{
    private readonly List<string> _folders = [];

    public FolderSet(string folder)
    {
        AddFolder(folder);
    }

    private FolderSet()
    {
    }

    /// <summary>
    /// The folders in search order.
    /// </summary>
    public IEnumerable<string> Folders => _folders;

    public void AddFolder(string folder)
    {
        _folders.Add(NormalizeSeparators(folder));
    }

    /// <summary>
    /// Returns the path of the file in the first folder that has it, or "" when none has.
    /// </summary>
    public string GetFilePath(string fileName)
    {
        fileName = NormalizeSeparators(fileName);
        foreach (var folder in _folders)
        {
            var path = Path.Combine(folder, fileName);
            if (File.Exists(path))
            {
                return path;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the path of the subfolder in the first folder that has it, or "" when none has.
    /// </summary>
    public string GetSubFolder(string name)
    {
        return GetSubFolders(name, false).FirstOrDefault() ?? string.Empty;
    }

    /// <summary>
    /// Returns the path of <paramref name="name"/> within <paramref name="subFolder"/> in the first
    /// folder that has it, or "" when none has.
    /// </summary>
    public string GetSubFolder(string subFolder, string name)
    {
        return GetSubFolder(Path.Combine(NormalizeSeparators(subFolder), name));
    }

    /// <summary>
    /// Returns the subfolder of that name in each folder, in search order; only the ones that
    /// exist unless <paramref name="includeMissing"/> is set.
    /// </summary>
    public IEnumerable<string> GetSubFolders(string name, bool includeMissing)
    {
        name = NormalizeSeparators(name);
        foreach (var folder in _folders)
        {
            var path = Path.Combine(folder, name);
            if (includeMissing || Directory.Exists(path))
            {
                yield return path;
            }
        }
    }

    /// <summary>
    /// Returns a set of the subfolder of that name in each folder, in the same order.
    /// </summary>
    public FolderSet NewFolderSetForSubFolder(string name, bool includeMissing)
    {
        var result = new FolderSet();
        result._folders.AddRange(GetSubFolders(name, includeMissing));
        return result;
    }

    /// <summary>
    /// Turns both path separators into the one of this system.
    /// </summary>
    public static string NormalizeSeparators(string path)
    {
        return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
    }
}
