using System.Reflection;
using CalnoVia.Utility;

namespace CalnoVia.Properties;

/// <summary>
/// Copies files into subfolders of the site's output folder, keeping their last-write times.
/// </summary>
public class FileCopier
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private readonly PropertiesContext _pc;

    public FileCopier(PropertiesContext propertiesContext) => _pc = propertiesContext;

    /// <summary>
    /// Copies the file under its own name into the output subfolder.
    /// </summary>
    public void Copy(string sourcePath, string outputSubfolder, bool onlyIfChanged)
        => Copy(sourcePath, outputSubfolder, Path.GetFileName(sourcePath), onlyIfChanged);

    /// <summary>
    /// Copies the file into the output subfolder under the name, creating the folder. With
    /// onlyIfChanged a copy already there with the same size and time is left alone.
    /// </summary>
    public void Copy(string sourcePath, string outputSubfolder, string outputFileName, bool onlyIfChanged = false)
        => CopyFile(sourcePath, _pc.Paths.OutputFile(outputSubfolder, outputFileName), onlyIfChanged);

    /// <summary>
    /// Copies the file under its own name into the output subfolder, unless alreadyCopied says an
    /// earlier page of this build has copied it, and returns its URL relative to a page
    /// ("../st/x.css").
    /// </summary>
    public string CopyAndReturnRelativePath(string sourcePath, string outputSubfolder, bool onlyIfChanged, bool alreadyCopied = false)
    {
        string destinationPath = _pc.Paths.OutputFile(outputSubfolder, Path.GetFileName(sourcePath));
        if (!alreadyCopied)
            CopyFile(sourcePath, destinationPath, onlyIfChanged);
        return _pc.Paths.RelativeUrl(destinationPath);
    }

    private static void CopyFile(string sourcePath, string destinationPath, bool onlyIfChanged)
    {
        var source = new FileInfo(sourcePath);
        var destination = new FileInfo(destinationPath);
        if (onlyIfChanged && destination.Exists && destination.Length == source.Length
            && destination.LastWriteTimeUtc == source.LastWriteTimeUtc)
            return;

        Directory.CreateDirectory(destination.DirectoryName!);
        if (destination.Exists && destination.IsReadOnly)
            destination.IsReadOnly = false;
        source.CopyTo(destinationPath, true);
        File.SetLastWriteTimeUtc(destinationPath, source.LastWriteTimeUtc);
        log.Debug("Copied '{0}' to '{1}'", sourcePath, destinationPath);
    }
}
