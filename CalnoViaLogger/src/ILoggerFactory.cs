namespace CalnoVia.Utility;

/// <summary>
/// Makes the loggers that <see cref="LogManager"/> hands out.
/// </summary>
public interface ILoggerFactory
{
    ILogger GetLogger(string name);
}
