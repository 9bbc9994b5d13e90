/*
 * Creates file loggers and holds the settings they read back: a target path, per-level enable
 * flags and per-level message counters. GetLogger caches one logger per name, and each logger
 * defers to its factory for flags and counts.
 */
using System.Diagnostics;
using CalnoVia.Utility;

namespace CalnoVia.Logger;

[DebuggerDisplay("FileFactory ({FilePath})")]
public class FileFactory : ILoggerFactory
{
    /// <summary>
    /// Static, so the cache spans every factory: a name already cached returns the logger built by
    /// the first factory, with that factory's path and counters.
    /// </summary>
    private static readonly Dictionary<string, ILogger> loggers = new();


    /// <summary>
    /// All five levels start enabled.
    /// </summary>
    public FileFactory(string filePath)
    {
        IsDebugEnabled = true;
        IsErrorEnabled = true;
        IsFatalEnabled = true;
        IsInfoEnabled = true;
        IsWarnEnabled = true;
        FilePath = filePath;
    }

    public FileFactory() : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
        "FileLogger.log"))
    {
    }

    public string FilePath { get; set; }

    public ILogger GetLogger(string name)
    {
        if (!loggers.TryGetValue(name, out var logger))
        {
            logger = new FileLogger(this, name, FilePath);
            loggers.Add(name, logger);
        }

        return logger;
    }


    #region Counters

    /////////////////////////////
    // Counters

    public int DebugCount { get; set; }
    public int ErrorCount { get; set; }
    public int FatalCount { get; set; }
    public int InfoCount { get; set; }
    public int WarnCount { get; set; }

    #endregion

    #region Enable/Disable

    //////////////////////////
    // Enable/Disable

    public bool IsFatalEnabled { get; set; }

    public bool IsErrorEnabled { get; set; }

    public bool IsWarnEnabled { get; set; }

    public bool IsInfoEnabled { get; set; }

    public bool IsDebugEnabled { get; set; }

    #endregion
}
