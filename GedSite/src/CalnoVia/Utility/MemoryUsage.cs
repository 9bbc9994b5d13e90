using System.Diagnostics;
using System.Reflection;

namespace CalnoVia.Utility;

/// <summary>
/// Takes a snapshot of the memory in use when made; <see cref="Log"/> logs the memory in use then
/// and the change since the snapshot.
/// </summary>
public sealed class MemoryUsage
{
    private const double kMegabyte = 1024 * 1024;

    private readonly long _managed;
    private readonly long _workingSet;

    public MemoryUsage()
    {
        _managed = GC.GetTotalMemory(false);
        _workingSet = GetWorkingSet();
    }

    public void Log()
    {
        long managed = GC.GetTotalMemory(false);
        long workingSet = GetWorkingSet();
        log.Info("Memory: managed {0:F1} MB ({1:+0.0;-0.0} MB), working set {2:F1} MB ({3:+0.0;-0.0} MB)",
            managed / kMegabyte, (managed - _managed) / kMegabyte, workingSet / kMegabyte, (workingSet - _workingSet) / kMegabyte);
    }

    private static long GetWorkingSet()
    {
        using var process = Process.GetCurrentProcess();
        return process.WorkingSet64;
    }

    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
}
