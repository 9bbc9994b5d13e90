/*
 * Writes timestamped, level-tagged lines to a file by appending under one lock. Each level method
 * checks the factory's enable flag, appends through Write, then bumps the factory's counter for
 * that level, so flags and counts are shared by every logger that factory produced. The format
 * overloads build the text with string.Format and pass it to the plain overload.
 */
using System.Diagnostics;
using System.Text;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace CalnoVia.Logger;

[DebuggerDisplay("FileLogger ({_filePath})")]
public class FileLogger : ILogger
{
    /// <summary>
    /// Static, so appends from every logger instance are serialized, even when they target
    /// different files.
    /// </summary>
    private static readonly object fileLock = new();
    private readonly string _filePath;
    private readonly string _name;
    private readonly FileFactory _parent;


    public FileLogger(FileFactory parent, string name, string filePath)
    {
        _parent = parent;
        _name = name.Wrap("", " ");
        _filePath = filePath;
    }

    //////////////////////////////////////
    // Actual Write
    private void Write(string prefix, string message)
    {
        // The line is built before taking the lock so only the append is serialized; for example
        // an error at 14:03:07.042 starts "14:03:07.042 ERROR " followed by the stored name and
        // the message.
        var sb = new StringBuilder();
        sb.Append(DateTime.Now.ToString("HH:mm:ss.fff"));
        sb.Append(' ');
        sb.Append(prefix).Append(' ');
        sb.Append(_name);
        sb.AppendLine(message);

        lock (fileLock)
        {
            // Each call opens, appends to and closes the file, creating it if absent.
            File.AppendAllText(_filePath, sb.ToString());
        }
    }

    /// <summary>
    ///     Writes to file
    /// </summary>
    public void WriteLine(string message)
    {
        // Unlike the level methods, this writes the raw text with no timestamp, prefix or name,
        // ignores the enable flags and changes no counter.
        message += Environment.NewLine;
        lock (fileLock)
        {
            File.AppendAllText(_filePath, message);
        }
    }

    #region Counters

    /////////////////////////////////
    // Counters

    public int DebugCount
    {
        // Counters are stored on the parent factory, so incrementing here raises the total seen by
        // all of that factory's loggers.
        get => _parent.DebugCount;
        private set => _parent.DebugCount = value;
    }

    public int ErrorCount
    {
        get => _parent.ErrorCount;
        private set => _parent.ErrorCount = value;
    }

    public int FatalCount
    {
        get => _parent.FatalCount;
        private set => _parent.FatalCount = value;
    }

    public int InfoCount
    {
        get => _parent.InfoCount;
        private set => _parent.InfoCount = value;
    }

    public int WarnCount
    {
        get => _parent.WarnCount;
        private set => _parent.WarnCount = value;
    }

    #endregion

    #region Enable/Disable

    //////////////////////////
    // Enable/Disable

    public bool IsDebugEnabled => _parent.IsDebugEnabled;

    public bool IsErrorEnabled => _parent.IsErrorEnabled;

    public bool IsFatalEnabled => _parent.IsFatalEnabled;

    public bool IsInfoEnabled => _parent.IsInfoEnabled;

    public bool IsWarnEnabled => _parent.IsWarnEnabled;

    #endregion

    #region Debug Logging

    ///////////////////////
    // Debug

    public void Debug(string message)
    {
        if (!IsDebugEnabled)
            return;

        Write("DEBUG", message);

        // Counted only after Write returns, so an exception from the file append leaves the count
        // unchanged.
        DebugCount++;
    }

    public void Debug(string format, params object[] args)
    {
        // Checked before formatting so string.Format is skipped when the level is off; the called
        // overload checks again.
        if (!IsDebugEnabled)
            return;

        Debug(string.Format(format, args));
    }

    #endregion

    #region Error Logging

    ///////////////////////
    // Error

    public void Error(string message)
    {
        if (!IsErrorEnabled)
            return;

        Write("ERROR", message);

        ErrorCount++;
    }

    public void Error(string format, params object[] args)
    {
        if (!IsErrorEnabled)
            return;

        Error(string.Format(format, args));
    }

    #endregion

    #region Fatal Logging

    ///////////////////////
    // Fatal

    public void Fatal(string message)
    {
        if (!IsFatalEnabled)
            return;

        Write("FATAL", message);

        FatalCount++;
    }

    public void Fatal(string format, params object[] args)
    {
        if (!IsFatalEnabled)
            return;

        Fatal(string.Format(format, args));
    }

    #endregion

    #region Info Logging

    ///////////////////////
    // Info

    public void Info(string message)
    {
        if (!IsInfoEnabled)
            return;

        // The trailing space pads INFO to five characters, matching the other prefixes.
        Write("INFO ", message);

        InfoCount++;
    }

    public void Info(string format, params object[] args)
    {
        if (!IsInfoEnabled)
            return;

        Info(string.Format(format, args));
    }

    #endregion

    /// <summary>
    ///     Reset the logging counters
    /// </summary>
    public void ResetCounts()
    {
        // Clears the factory's totals, which resets the counts seen by every logger from the same
        // factory.
        DebugCount = 0;
        ErrorCount = 0;
        FatalCount = 0;
        InfoCount = 0;
        WarnCount = 0;
    }

    #region Warn Logging

    ///////////////////////////
    // WARN

    public void Warn(string message)
    {
        if (!IsWarnEnabled)
            return;

        Write("WARN ", message);

        WarnCount++;
    }

    public void Warn(string format, params object[] args)
    {
        if (!IsWarnEnabled)
            return;

        Warn(string.Format(format, args));
    }

    #endregion
}
