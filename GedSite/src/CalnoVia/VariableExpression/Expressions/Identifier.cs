/*
 * Treats a variable name as an expression whose text is fetched anew through the adapter on every
 * evaluation, with nothing cached between calls.
 */
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// A variable in an expression; its value is what the application's handler for
/// <see cref="Name"/> emits.
/// </summary>
public sealed class Identifier : IExpression, IEmitter
{
    private readonly IAdapter _adapter;

    public Identifier(IAdapter adapter, string name)
    {
        _adapter = adapter;
        Name = name;
    }

    public string Name { get; }

    public ExpressionType ExpressionType => ExpressionType.String;

    public string GetIdentifierName(FormatterContext context) => Name;

    public string EvaluateString(FormatterContext context) => _adapter.GetVariableText(context, Name);

    /// <summary>
    /// Text that is not an integer, including empty text, counts as 0.
    /// </summary>
    public int EvaluateInteger(FormatterContext context) => int.TryParse(EvaluateString(context), out int value) ? value : 0;

    /// <summary>
    /// A variable is true exactly when its text is not empty, so the text "0" counts as true.
    /// </summary>
    public bool EvaluateBoolean(FormatterContext context) => EvaluateString(context).Length > 0;

    public bool Emit(FormatterContext context)
    {
        string text = EvaluateString(context);
        context.StringBuilder.Append(text);
        // Reports output only when the variable's text added at least one character.
        return text.Length > 0;
    }
}
