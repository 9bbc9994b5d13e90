using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// An integer literal.
/// </summary>
public sealed class IntegerValue(int value) : IExpression, IEmitter
{
    public int Value { get; } = value;

    public ExpressionType ExpressionType => ExpressionType.Integer;

    public string GetIdentifierName(FormatterContext context) => Value.ToString();

    public string EvaluateString(FormatterContext context) => Value.ToString();

    public int EvaluateInteger(FormatterContext context) => Value;

    public bool EvaluateBoolean(FormatterContext context) => Value != 0;

    public bool Emit(FormatterContext context)
    {
        context.StringBuilder.Append(Value);
        return true;
    }
}
