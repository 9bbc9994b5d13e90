namespace CalnoVia.Utility;

/// <summary>
/// The runtime configuration folder: the folder of that name beside the program.
/// </summary>
public class RuntimeConfigurationPath
{
    public RuntimeConfigurationPath(string subfolderName)
    {
        BaseDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, subfolderName);
        LocationName = "program folder";
    }

    /// <summary>
    /// The full path of the runtime configuration folder.
    /// </summary>
    public string BaseDirectory { get; }

    /// <summary>
    /// Tells where the folder was found, for the log.
    /// </summary>
    public string LocationName { get; }

    /// <summary>
    /// Returns the full path of a file or folder in the runtime configuration folder.
    /// </summary>
    public string GetPath(string name)
    {
        return Path.Combine(BaseDirectory, FolderSet.NormalizeSeparators(name));
    }

    public bool HasSubfolder(string name)
    {
        return Directory.Exists(GetPath(name));
    }

    /// <summary>
    /// Returns the full path of the subfolder, or null when it does not exist.
    /// </summary>
    public string? Subfolder(string name)
    {
        return HasSubfolder(name) ? GetPath(name) : null;
    }
}
