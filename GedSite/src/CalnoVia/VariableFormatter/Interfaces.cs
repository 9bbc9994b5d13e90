using System.Text;
using CalnoVia.Utility;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// One item of a parsed template.
/// </summary>
public interface IEmitter
{
    /// <summary>
    /// Appends the item's text to the context's builder; returns false when the item had nothing
    /// to give, which makes an enclosing group fail.
    /// </summary>
    bool Emit(FormatterContext context);
}

/// <summary>
/// Writes the value of one variable. Handlers are created by a dispatcher through a constructor
/// taking (FormatterContext context, string parameters).
/// </summary>
public interface IVariableHandler
{
    /// <summary>
    /// The handler that does the work: the handler itself, or the one an alias forwards to.
    /// </summary>
    IVariableHandler Handler { get; }

    bool IncludePrefix { get; set; }

    /// <summary>
    /// Appends the value to context.StringBuilder; returns whether something was emitted.
    /// </summary>
    bool Emit(FormatterContext context, string parameters);
}

/// <summary>
/// Finds the handler for each variable of a template.
/// </summary>
public interface IVariableDispatcher
{
    /// <summary>
    /// The application's context that handlers read (e.g. a VariableContext).
    /// </summary>
    object AppContext { get; }

    void SetAppContext(object obj);

    int HandlerCount { get; }

    ITextHandler TextHandler { get; }

    /// <summary>
    /// Variables with no handler are looked up as parts.
    /// </summary>
    bool UsePartHandler { get; set; }

    /// <summary>
    /// Registers the handler type for a code, replacing any earlier one.
    /// </summary>
    void RegisterHandler(string code, Type handlerType);

    IVariableHandler GetItemHandler(FormatterContext context, string parameters);

    /// <summary>
    /// The parts of a group ("default", "Repository"); null when none are set.
    /// </summary>
    INamedParts GetParts(string group);

    /// <summary>
    /// Sets the parts of a group; null clears them.
    /// </summary>
    void SetParts(string group, INamedParts parts);

    ISwitchHandler GetSwitchHandler(FormatterContext context, EmitSwitchStart emitter);
}

/// <summary>
/// Post-processes free text (memos, notes, source text) for codes embedded in it.
/// </summary>
public interface ITextHandler
{
    string Format(IVariableDispatcher dispatcher, string text);

    void Format(IVariableDispatcher dispatcher, StringBuilder output, StringBuilder input);
}

/// <summary>
/// Chooses the case of a switch: returns the index of the item to continue at.
/// </summary>
public interface ISwitchHandler
{
    int GetCaseIndex(FormatterContext context);
}

/// <summary>
/// Chooses where formatting continues: returns the index of the item to continue at.
/// </summary>
public interface IJumpHandler
{
    int GetJumpIndex(FormatterContext context);
}

/// <summary>
/// Language-specific clean-up of the punctuation a formatted template leaves.
/// </summary>
public interface IPunctuationHandler
{
    /// <summary>
    /// Adjusts the text appended to <paramref name="sb"/> from <paramref name="start"/> on.
    /// </summary>
    void Adjust(StringBuilder sb, int start);
}
