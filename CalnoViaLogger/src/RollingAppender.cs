using log4net.Appender;

namespace CalnoVia.Logger;

/// <summary>
/// A rolling file appender whose file can be rolled over on demand, so the log of a failed run
/// is kept apart from the next one.
/// </summary>
public class RollingAppender : RollingFileAppender
{
    public void RollLogFile()
    {
        lock (LockObj)
        {
            RollOverSize();
        }
    }
}
