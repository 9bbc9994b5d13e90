/*
 * Wraps a parsed function call so it can be evaluated as a string, integer or boolean, or emitted
 * into a template. Each evaluation calls the function again and hands it the argument expressions
 * unevaluated, so the function decides when and whether to evaluate them.
 */
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression.Expressions;

/// <summary>
/// A call of a function with its argument expressions. In a template by itself it emits through
/// the function's CallOuter.
/// </summary>
public sealed class FunctionCall : IExpression, IEmitter
{
    public FunctionCall(IFunction function, List<IExpression> parameters)
    {
        Function = function;
        Parameters = parameters;
    }

    public IFunction Function { get; }

    public List<IExpression> Parameters { get; }

    public ExpressionType ExpressionType => Function.ExpressionType;

    public string GetIdentifierName(FormatterContext context) => Function.CallString(context, Parameters);

    /// <summary>
    /// An integer function's result is turned into text, so a call that returns 42 evaluates to
    /// "42".
    /// </summary>
    public string EvaluateString(FormatterContext context) =>
        Function.ExpressionType == ExpressionType.Integer
            ? Function.CallInteger(context, Parameters).ToString()
            : Function.CallString(context, Parameters);

    /// <summary>
    /// A string result that does not parse as an integer, such as "abc" or "", gives 0.
    /// </summary>
    public int EvaluateInteger(FormatterContext context) =>
        Function.ExpressionType == ExpressionType.Integer
            ? Function.CallInteger(context, Parameters)
            : int.TryParse(Function.CallString(context, Parameters), out int value) ? value : 0;

    public bool EvaluateBoolean(FormatterContext context) => Function.CallBoolean(context, Parameters);

    public bool Emit(FormatterContext context) => Function.CallOuter(context, Parameters);
}
