using System.IO;
using System.Text;
using System.Threading;

namespace CalnoVia.Utility;

/// <summary>
/// File and folder helpers.
/// </summary>
public static class FileUtility
{
    private const int kPollMilliseconds = 50;

    /// <summary>
    /// Writes the builder's text to the file as UTF-8 without a byte order mark, creating the
    /// folder when it is missing.
    /// </summary>
    public static void WriteAllText(string path, StringBuilder sb)
    {
        WriteAllText(path, sb, true, false);
    }

    /// <summary>
    /// Writes the builder's text to the file as UTF-8.
    /// </summary>
    /// <param name="createFolder">Creates the file's folder when it is missing.</param>
    /// <param name="byteOrderMark">Starts the file with a UTF-8 byte order mark.</param>
    public static void WriteAllText(string path, StringBuilder sb, bool createFolder, bool byteOrderMark)
    {
        if (createFolder)
        {
            string? folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
        }
        using var writer = new StreamWriter(path, false, new UTF8Encoding(byteOrderMark));
        // Chunks are written one by one so a large page is not copied into one string first.
        for (int i = 0; i < sb.Length; i += 8192)
        {
            int count = Math.Min(8192, sb.Length - i);
            char[] buffer = new char[count];
            sb.CopyTo(i, buffer, 0, count);
            writer.Write(buffer);
        }
    }

    /// <summary>
    /// Copies the folder's files into the destination folder, which is created when missing;
    /// with recursive set, subfolders are copied too.
    /// </summary>
    public static void CopyDirectory(string sourceFolder, string destinationFolder, bool recursive, bool overwrite)
    {
        var source = new DirectoryInfo(sourceFolder);
        if (!source.Exists)
            throw new DirectoryNotFoundException($"Source folder not found: {sourceFolder}");
        Directory.CreateDirectory(destinationFolder);
        foreach (var file in source.GetFiles())
        {
            string target = Path.Combine(destinationFolder, file.Name);
            if (overwrite || !File.Exists(target))
                file.CopyTo(target, overwrite);
        }
        if (recursive)
        {
            foreach (var folder in source.GetDirectories())
                CopyDirectory(folder.FullName, Path.Combine(destinationFolder, folder.Name), true, overwrite);
        }
    }

    /// <summary>
    /// Copies one file, by name, from the source folder into the destination folder.
    /// </summary>
    public static void CopyFileToDirectory(string sourceFolder, string destinationFolder, string fileName, bool overwrite)
    {
        Directory.CreateDirectory(destinationFolder);
        string target = Path.Combine(destinationFolder, fileName);
        if (overwrite || !File.Exists(target))
            File.Copy(Path.Combine(sourceFolder, fileName), target, overwrite);
    }

    /// <summary>
    /// The number of files and folders in the folder, counting those in its subfolders too when
    /// includeSubFolders is set; a missing folder counts 0.
    /// </summary>
    public static int GetFileFolderCount(DirectoryInfo folder, bool includeSubFolders)
    {
        if (!folder.Exists)
            return 0;
        var option = includeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
        return folder.GetFileSystemInfos("*", option).Length;
    }

    /// <summary>
    /// Sets the file's attributes to the given ones less those to remove.
    /// </summary>
    public static void RemoveAttributes(string path, FileAttributes attributes, FileAttributes attributesToRemove)
    {
        File.SetAttributes(path, attributes & ~attributesToRemove);
    }

    /// <summary>
    /// Waits until the folder or file is gone, or the time runs out.
    /// </summary>
    public static void WaitForDeletion(string path, int timeoutMilliseconds)
    {
        var waited = 0;
        while ((Directory.Exists(path) || File.Exists(path)) && waited < timeoutMilliseconds)
        {
            Thread.Sleep(kPollMilliseconds);
            waited += kPollMilliseconds;
        }
    }
}
