using System.Reflection;
using CalnoVia.Utility;

namespace CalnoVia.PropertyControls;

/// <summary>
/// Creates the handlers named in the property definitions (dialog, button, validator and file-name
/// handlers) by class name: a full name, or the name of a class of the program.
/// </summary>
internal static class HandlerFactory
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private static readonly Dictionary<string, Type?> types = new(StringComparer.Ordinal);

    /// <summary>
    /// Returns a new handler of that class made with the arguments, or null when the name is empty.
    /// A class that is not found or not of the handler type throws.
    /// </summary>
    public static T? Create<T>(string? className, params object[] args)
        where T : class
    {
        if (string.IsNullOrEmpty(className))
        {
            return null;
        }

        var type = FindType(className!);
        if (type is null || !typeof(T).IsAssignableFrom(type))
        {
            throw new InitializationException($"{className} is not a {typeof(T).Name}");
        }

        log.Debug("Creating {0}", type.FullName!);
        return (T)Activator.CreateInstance(type, args)!;
    }

    private static Type? FindType(string className)
    {
        lock (types)
        {
            if (!types.TryGetValue(className, out var type))
            {
                type = Type.GetType(className, false);
                if (type is null)
                {
                    var candidates = typeof(HandlerFactory).Assembly.GetTypes();
                    type = candidates.FirstOrDefault(t => t.FullName == className) ?? candidates.FirstOrDefault(t => t.Name == className);
                }

                types[className] = type;
            }

            return type;
        }
    }
}
