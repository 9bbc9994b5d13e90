namespace CalnoVia.VariableFormatter;

/// <summary>
/// A handler that stands for another variable: the alias text from <see cref="GetAlias"/> is
/// resolved through the dispatcher, and <see cref="Handler"/> forwards to the handler found.
/// </summary>
public abstract class AliasHandler : IVariableHandler
{
    private readonly string _alias;

    protected AliasHandler(FormatterContext context, string parameters)
    {
        _alias = GetAlias(context.CurrentCode, parameters);
        Handler = context.VariableDispatcher.GetItemHandler(context, _alias);
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    /// <summary>
    /// Gives the variable text the code and parameters stand for.
    /// </summary>
    public abstract string GetAlias(string code, string parameters);

    public bool Emit(FormatterContext context, string parameters)
    {
        return Handler.Emit(context, _alias);
    }
}
