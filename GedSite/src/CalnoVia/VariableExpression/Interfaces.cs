using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression;

/// <summary>
/// The type of an expression's value.
/// </summary>
public enum ExpressionType
{
    String,
    Integer,
    Boolean,
}

/// <summary>
/// A node of a parsed expression. Nodes are also template items (<see cref="IEmitter"/>), so an
/// expression can stand in a template by itself.
/// </summary>
public interface IExpression
{
    ExpressionType ExpressionType { get; }

    /// <summary>
    /// The variable text an identifier stands for; the text of a literal.
    /// </summary>
    string GetIdentifierName(FormatterContext context);

    string EvaluateString(FormatterContext context);

    int EvaluateInteger(FormatterContext context);

    bool EvaluateBoolean(FormatterContext context);
}

/// <summary>
/// A function an expression can call.
/// </summary>
public interface IFunction
{
    ExpressionType ExpressionType { get; }

    bool CallBoolean(FormatterContext context, List<IExpression> parameters);

    int CallInteger(FormatterContext context, List<IExpression> parameters);

    string CallString(FormatterContext context, List<IExpression> parameters);

    /// <summary>
    /// A call standing by itself in a template: appends the result to context.StringBuilder and
    /// returns whether there was one.
    /// </summary>
    bool CallOuter(FormatterContext context, List<IExpression> parameters);
}

/// <summary>
/// Connects expressions to the application: gives the value of a variable.
/// </summary>
public interface IAdapter
{
    /// <summary>
    /// The text the dispatcher's handler for <paramref name="variableText"/> emits.
    /// </summary>
    string GetVariableText(FormatterContext context, string variableText);
}

/// <summary>
/// Maps an identifier as written in an expression to this program's variable text.
/// </summary>
public interface IIdentifierResolver
{
    string Resolve(string rawIdentifier);
}
