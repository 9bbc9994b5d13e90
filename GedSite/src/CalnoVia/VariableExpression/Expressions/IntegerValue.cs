/*
 * An integer literal always reports output when emitted, and is true unless it is zero.
 */
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// An integer literal.
/// </summary>
public sealed class IntegerValue : IExpression, IEmitter
{
    public IntegerValue(int value)
    {
        Value = value;
    }

    public int Value { get; }

    public ExpressionType ExpressionType => ExpressionType.Integer;

    public string GetIdentifierName(FormatterContext context) => Value.ToString();

    public string EvaluateString(FormatterContext context) => Value.ToString();

    public int EvaluateInteger(FormatterContext context) => Value;

    public bool EvaluateBoolean(FormatterContext context) => Value != 0;

    public bool Emit(FormatterContext context)
    {
        // Returns true even for 0, because the digit "0" was appended, although EvaluateBoolean
        // gives false for 0.
        context.StringBuilder.Append(Value);
        return true;
    }
}
