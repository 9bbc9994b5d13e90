namespace CalnoVia.VariableFormatter;

/// <summary>
/// Literal text. It keeps its escapes; the formatter writes the text without them unless told
/// to keep them.
/// </summary>
public sealed class EmitText : IEmitter
{
    public EmitText(string text, string unescapedText)
    {
        Text = text;
        UnescapedText = unescapedText;
    }

    public string Text { get; }

    public string UnescapedText { get; }

    public bool Emit(FormatterContext context)
    {
        context.StringBuilder.Append(context.RemoveEscapes ? UnescapedText : Text);
        return true;
    }

    public override string ToString() => Text;
}

/// <summary>
/// A variable, resolved through the dispatcher each time it is emitted (handler constructors may
/// have side effects, so handlers are not kept).
/// </summary>
public sealed class EmitVariable : IEmitter
{
    public EmitVariable(string variableText)
    {
        VariableText = variableText;
    }

    public string VariableText { get; }

    public bool Emit(FormatterContext context)
    {
        IVariableHandler handler = context.VariableDispatcher.GetItemHandler(context, VariableText);
        return handler.Emit(context, VariableText);
    }

    public override string ToString() => $"[{VariableText}]";
}

/// <summary>
/// The start of a group or one of its alternatives: knows where the next alternative and the
/// group's end are.
/// </summary>
public abstract class EmitGroupItem : IEmitter
{
    /// <summary>
    /// Index of the next alternative, or of the group's end.
    /// </summary>
    public int NextIndex { get; set; }

    /// <summary>
    /// Index of the group's <see cref="EmitGroupEnd"/>.
    /// </summary>
    public int EndIndex { get; set; }

    public bool Emit(FormatterContext context) => true;
}

/// <summary>
/// Opens a conditional group.
/// </summary>
public sealed class EmitGroupStart : EmitGroupItem
{
    public override string ToString() => "<";
}

/// <summary>
/// Starts the next alternative of a group.
/// </summary>
public sealed class EmitAlternative : EmitGroupItem
{
    public override string ToString() => "|";
}

/// <summary>
/// Closes a conditional group.
/// </summary>
public sealed class EmitGroupEnd : IEmitter
{
    public bool Emit(FormatterContext context) => true;

    public override string ToString() => ">";
}

/// <summary>
/// The last item of every parsed template.
/// </summary>
public sealed class EmitEnd : IEmitter
{
    public bool Emit(FormatterContext context) => true;
}

/// <summary>
/// The start of a switch: the dispatcher's switch handler for it picks the item to continue at.
/// </summary>
public sealed class EmitSwitchStart : IEmitter
{
    public EmitSwitchStart(string variableText, List<int> caseTargets)
    {
        VariableText = variableText;
        CaseTargets = caseTargets;
    }

    public string VariableText { get; }

    public List<int> CaseTargets { get; }

    public bool Emit(FormatterContext context) => true;
}
