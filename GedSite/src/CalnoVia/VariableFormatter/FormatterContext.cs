using System.Text;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// What the handlers of one Format call share: the output builder, the dispatcher and its
/// application context, and the code being handled.
/// </summary>
public class FormatterContext
{
    public FormatterContext(Formatter formatter, IVariableDispatcher variableDispatcher, StringBuilder stringBuilder, bool removeEscapes)
    {
        Formatter = formatter;
        VariableDispatcher = variableDispatcher;
        StringBuilder = stringBuilder;
        RemoveEscapes = removeEscapes;
        StartIndex = stringBuilder.Length;
        CurrentCode = string.Empty;
    }

    public Formatter Formatter { get; }

    /// <summary>
    /// The output; handlers append to it.
    /// </summary>
    public StringBuilder StringBuilder { get; }

    public IVariableDispatcher VariableDispatcher { get; }

    /// <summary>
    /// The dispatcher's application context.
    /// </summary>
    public object AppContext => VariableDispatcher.AppContext;

    /// <summary>
    /// The code of the variable being handled, set by the dispatcher before it creates the
    /// handler.
    /// </summary>
    public string CurrentCode { get; set; }

    /// <summary>
    /// Escapes are removed from literal text.
    /// </summary>
    public bool RemoveEscapes { get; }

    /// <summary>
    /// Length of the builder when formatting started.
    /// </summary>
    public int StartIndex { get; }
}
