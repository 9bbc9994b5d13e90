namespace CalnoVia.VariableFormatter;

/// <summary>
/// A template could not be parsed.
/// </summary>
public class ParserException : Exception
{
    public ParserException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// A template has an opening character without its closing one, or the reverse. The message is
/// the pair of characters concerned, e.g. "[]".
/// </summary>
public class UnbalancedException : ParserException
{
    public UnbalancedException(string characters)
        : base(characters)
    {
    }
}

/// <summary>
/// A template uses a variable or function the parser does not support.
/// </summary>
public class UnsupportedException : ParserException
{
    public UnsupportedException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Formatting a parsed template failed.
/// </summary>
public class FormatterException : Exception
{
    public FormatterException(string message)
        : base(message)
    {
    }

    public FormatterException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
