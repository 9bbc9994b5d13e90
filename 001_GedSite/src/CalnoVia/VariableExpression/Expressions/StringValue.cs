using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// A string literal.
/// </summary>
public sealed class StringValue(string value) : IExpression, IEmitter
{
    public string Value { get; } = value;

    public ExpressionType ExpressionType => ExpressionType.String;

    public string GetIdentifierName(FormatterContext context) => Value;

    public string EvaluateString(FormatterContext context) => Value;

    public int EvaluateInteger(FormatterContext context) => int.TryParse(Value, out int value) ? value : 0;

    public bool EvaluateBoolean(FormatterContext context) => Value.Length > 0;

    public bool Emit(FormatterContext context)
    {
        context.StringBuilder.Append(Value);
        return Value.Length > 0;
    }
}
