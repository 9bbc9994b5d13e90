/*
 * A string literal whose value is fixed at parse time, so every evaluation gives the same result
 * whatever the context.
 */
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// A string literal.
/// </summary>
public sealed class StringValue : IExpression, IEmitter
{
    public StringValue(string value)
    {
        Value = value;
    }

    public string Value { get; }

    public ExpressionType ExpressionType => ExpressionType.String;

    public string GetIdentifierName(FormatterContext context) => Value;

    public string EvaluateString(FormatterContext context) => Value;

    /// <summary>
    /// A literal such as "12" gives 12, while "x" or "" gives 0.
    /// </summary>
    public int EvaluateInteger(FormatterContext context) => int.TryParse(Value, out int value) ? value : 0;

    public bool EvaluateBoolean(FormatterContext context) => Value.Length > 0;

    public bool Emit(FormatterContext context)
    {
        context.StringBuilder.Append(Value);
        // An empty literal appends nothing and reports no output.
        return Value.Length > 0;
    }
}
