/*
 * Buffers log entries in memory until a real logger exists. Each level method counts the call and
 * appends a level key with its text to one list. The format overloads format the text at once with
 * string.Format. CopyToLog later replays the list onto a target logger and empties it. Add and
 * CopyToLog take the same lock on the list.
 */
using CalnoVia.Utility;

namespace CalnoVia.Logger;

/// <summary>
/// Holds the entries logged before logging is configured; <see cref="CopyToLog"/> writes them to
/// the real logger in the order they came.
/// </summary>
public class Prologue : ILogger
{
    /// <summary>
    /// Each entry pairs a level key ("DEBUG", "ERROR", "FATAL", "INFO", "WARN", or empty for
    /// WriteLine) with its text, and list order is arrival order.
    /// </summary>
    private readonly List<KeyValuePair<string, string>> _entries = [];

    /// <summary>
    /// Every level reports enabled, so callers that check the flag before logging still hand their
    /// entries to the buffer.
    /// </summary>
    public bool IsDebugEnabled => true;
    public bool IsErrorEnabled => true;
    public bool IsFatalEnabled => true;
    public bool IsInfoEnabled => true;
    public bool IsWarnEnabled => true;

    public int DebugCount { get; private set; }
    public int ErrorCount { get; private set; }
    public int FatalCount { get; private set; }
    public int InfoCount { get; private set; }
    public int WarnCount { get; private set; }

    public void Debug(string message)
    {
        DebugCount++;
        Add("DEBUG", message);
    }

    /// <summary>
    /// The text is formatted now, not at replay, so it holds the arguments' values at call time; a
    /// format that does not fit its arguments throws here.
    /// </summary>
    public void Debug(string format, params object[] args) => Debug(string.Format(format, args));

    public void Error(string message)
    {
        ErrorCount++;
        Add("ERROR", message);
    }

    public void Error(string format, params object[] args) => Error(string.Format(format, args));

    public void Fatal(string message)
    {
        FatalCount++;
        Add("FATAL", message);
    }

    public void Fatal(string format, params object[] args) => Fatal(string.Format(format, args));

    public void Info(string message)
    {
        InfoCount++;
        Add("INFO", message);
    }

    public void Info(string format, params object[] args) => Info(string.Format(format, args));

    public void Warn(string message)
    {
        WarnCount++;
        Add("WARN", message);
    }

    public void Warn(string format, params object[] args) => Warn(string.Format(format, args));

    /// <summary>
    /// WriteLine stores an empty key and changes no count, and CopyToLog's default branch sends
    /// such entries to target.WriteLine.
    /// </summary>
    public void WriteLine(string message) => Add(string.Empty, message);

    /// <summary>
    /// The held entries stay in place here, while CopyToLog does the reverse: it empties the list
    /// but keeps the counts.
    /// </summary>
    public void ResetCounts()
    {
        DebugCount = 0;
        ErrorCount = 0;
        FatalCount = 0;
        InfoCount = 0;
        WarnCount = 0;
    }

    /// <summary>
    /// Writes every held entry to the target at its own level, then forgets them.
    /// </summary>
    public void CopyToLog(ILogger target)
    {
        // Holding the lock for the whole replay stops Add from changing the list while foreach
        // walks it.
        lock (_entries)
        {
            foreach (var entry in _entries)
            {
                switch (entry.Key)
                {
                    case "DEBUG": target.Debug(entry.Value); break;
                    case "ERROR": target.Error(entry.Value); break;
                    case "FATAL": target.Fatal(entry.Value); break;
                    case "INFO": target.Info(entry.Value); break;
                    case "WARN": target.Warn(entry.Value); break;
                    default: target.WriteLine(entry.Value); break;
                }
            }

            // Clearing only after the loop means that if the target throws partway, nothing is
            // cleared, and the next call replays from the first entry.
            _entries.Clear();
        }
    }

    private void Add(string level, string message)
    {
        lock (_entries)
        {
            _entries.Add(new KeyValuePair<string, string>(level, message));
        }
    }
}
