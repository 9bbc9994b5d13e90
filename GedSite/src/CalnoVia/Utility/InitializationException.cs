namespace CalnoVia.Utility;

/// <summary>
/// Thrown when an object cannot be set up from its definition.
/// </summary>
public class InitializationException : Exception
{
    public InitializationException(string message)
        : base(message)
    {
    }
}
