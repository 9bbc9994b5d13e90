/*
 * Wraps a log4net logger as an ILogger. Each level method first raises its own counter and then
 * passes the message on, either as plain text or as a format with its arguments. The Is...Enabled
 * flags come straight from log4net. Counts only grow until ResetCounts sets all five back to zero.
 */
using CalnoVia.Utility;
using log4net;

namespace CalnoVia.Logger;

/// <summary>
/// An <see cref="ILogger"/> over a log4net logger, counting the entries written at each level.
/// </summary>
internal sealed class Log4NetLogger : ILogger
{
    private readonly ILog _log;

    public Log4NetLogger(ILog log)
    {
        _log = log;
    }

    public bool IsDebugEnabled => _log.IsDebugEnabled;
    public bool IsErrorEnabled => _log.IsErrorEnabled;
    public bool IsFatalEnabled => _log.IsFatalEnabled;
    public bool IsInfoEnabled => _log.IsInfoEnabled;
    public bool IsWarnEnabled => _log.IsWarnEnabled;

    /// <summary>
    /// A counter rises on every call, whether or not log4net has that level enabled, so it counts
    /// calls made rather than entries written.
    /// </summary>
    public int DebugCount { get; private set; }
    public int ErrorCount { get; private set; }
    public int FatalCount { get; private set; }
    public int InfoCount { get; private set; }
    public int WarnCount { get; private set; }

    public void Debug(string message)
    {
        DebugCount++;
        _log.Debug(message);
    }

    public void Debug(string format, params object[] args)
    {
        DebugCount++;
        // The format and its arguments are passed through unformatted, and log4net's DebugFormat
        // does the formatting.
        _log.DebugFormat(format, args);
    }

    public void Error(string message)
    {
        ErrorCount++;
        _log.Error(message);
    }

    public void Error(string format, params object[] args)
    {
        ErrorCount++;
        _log.ErrorFormat(format, args);
    }

    public void Fatal(string message)
    {
        FatalCount++;
        _log.Fatal(message);
    }

    public void Fatal(string format, params object[] args)
    {
        FatalCount++;
        _log.FatalFormat(format, args);
    }

    public void Info(string message)
    {
        InfoCount++;
        _log.Info(message);
    }

    public void Info(string format, params object[] args)
    {
        InfoCount++;
        _log.InfoFormat(format, args);
    }

    public void Warn(string message)
    {
        WarnCount++;
        _log.Warn(message);
    }

    public void Warn(string format, params object[] args)
    {
        WarnCount++;
        _log.WarnFormat(format, args);
    }

    /// <summary>
    /// The text goes out at Info level without raising InfoCount, so raw lines are never counted as
    /// entries.
    /// </summary>
    public void WriteLine(string message)
    {
        _log.Info(message);
    }

    /// <summary>
    /// Only the counters are cleared; the log4net logger and anything it has written are left as
    /// they are.
    /// </summary>
    public void ResetCounts()
    {
        DebugCount = 0;
        ErrorCount = 0;
        FatalCount = 0;
        InfoCount = 0;
        WarnCount = 0;
    }
}
