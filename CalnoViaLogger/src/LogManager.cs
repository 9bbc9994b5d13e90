using System.Reflection;

namespace CalnoVia.Utility;

/// <summary>
/// Hands out loggers named after the type of the calling method. The loggers may be kept in static
/// fields that are created before <see cref="LoggerFactory"/> is set: each one asks the factory for
/// its real logger on first use after the factory is set, and drops entries before that.
/// </summary>
public static class LogManager
{
    private static ILoggerFactory? _loggerFactory;

    public static ILoggerFactory? LoggerFactory
    {
        get => _loggerFactory;
        set => _loggerFactory = value;
    }

    public static ILogger GetLogger(MethodBase method)
    {
        return GetLogger(method.DeclaringType?.FullName ?? method.Name);
    }

    public static ILogger GetLogger(string name)
    {
        return new DeferredLogger(name);
    }

    /// <summary>
    /// Resolves the factory's logger when it is first needed.
    /// </summary>
    private sealed class DeferredLogger : ILogger
    {
        private readonly string _name;
        private ILogger? _logger;
        private ILoggerFactory? _factory;

        public DeferredLogger(string name)
        {
            _name = name;
        }

        private ILogger? Logger
        {
            get
            {
                var factory = _loggerFactory;
                if (factory is null)
                    return null;
                if (_logger is null || !ReferenceEquals(factory, _factory))
                {
                    _logger = factory.GetLogger(_name);
                    _factory = factory;
                }
                return _logger;
            }
        }

        public bool IsDebugEnabled => Logger?.IsDebugEnabled ?? false;
        public bool IsErrorEnabled => Logger?.IsErrorEnabled ?? false;
        public bool IsFatalEnabled => Logger?.IsFatalEnabled ?? false;
        public bool IsInfoEnabled => Logger?.IsInfoEnabled ?? false;
        public bool IsWarnEnabled => Logger?.IsWarnEnabled ?? false;
        public int DebugCount => Logger?.DebugCount ?? 0;
        public int ErrorCount => Logger?.ErrorCount ?? 0;
        public int FatalCount => Logger?.FatalCount ?? 0;
        public int InfoCount => Logger?.InfoCount ?? 0;
        public int WarnCount => Logger?.WarnCount ?? 0;

        public void Debug(string message) => Logger?.Debug(message);
        public void Debug(string format, params object[] args) => Logger?.Debug(format, args);
        public void Error(string message) => Logger?.Error(message);
        public void Error(string format, params object[] args) => Logger?.Error(format, args);
        public void Fatal(string message) => Logger?.Fatal(message);
        public void Fatal(string format, params object[] args) => Logger?.Fatal(format, args);
        public void Info(string message) => Logger?.Info(message);
        public void Info(string format, params object[] args) => Logger?.Info(format, args);
        public void Warn(string message) => Logger?.Warn(message);
        public void Warn(string format, params object[] args) => Logger?.Warn(format, args);
        public void WriteLine(string message) => Logger?.WriteLine(message);
        public void ResetCounts() => Logger?.ResetCounts();
    }
}
