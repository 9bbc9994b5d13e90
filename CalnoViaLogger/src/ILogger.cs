namespace CalnoVia.Utility;

/// <summary>
/// A named logger with five levels, a count of the entries written at each level and a raw line
/// writer.
/// </summary>
public interface ILogger
{
    bool IsDebugEnabled { get; }
    bool IsErrorEnabled { get; }
    bool IsFatalEnabled { get; }
    bool IsInfoEnabled { get; }
    bool IsWarnEnabled { get; }

    int DebugCount { get; }
    int ErrorCount { get; }
    int FatalCount { get; }
    int InfoCount { get; }
    int WarnCount { get; }

    void Debug(string message);
    void Debug(string format, params object[] args);
    void Error(string message);
    void Error(string format, params object[] args);
    void Fatal(string message);
    void Fatal(string format, params object[] args);
    void Info(string message);
    void Info(string format, params object[] args);
    void Warn(string message);
    void Warn(string format, params object[] args);

    /// <summary>
    /// Writes the text as it is, with no time, level or name.
    /// </summary>
    void WriteLine(string message);

    void ResetCounts();
}
