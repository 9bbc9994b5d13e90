/*
 * Builds an expression tree from a tokenized lexer by recursive descent, where each argument is
 * parsed as a primary of its own. ParseExpression requires the whole input to be used, so text
 * after a complete expression is an error. An identifier becomes a variable read through the
 * shared adapter unless '(' follows it, in which case CreateFunction supplies the function once
 * the arguments are parsed.
 */
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression;

/// <summary>
/// Parses an expression: a literal, an identifier, or a function call <c>name(arg, ...)</c>
/// whose arguments are expressions. Derived parsers supply the functions.
/// </summary>
public class Parser
{
    public Parser(IAdapter adapter)
    {
        Adapter = adapter;
    }

    protected IAdapter Adapter { get; }

    public IExpression ParseExpression(Lexer lexer)
    {
        IExpression expression = ParsePrimary(lexer);
        if (lexer.Peek().LexemeType != Lexer.LexemeType.End)
            throw new ParserException($"Unexpected '{lexer.Peek().Text}' after expression");
        return expression;
    }

    /// <summary>
    /// Creates the function of that name; the base knows none.
    /// </summary>
    protected virtual IFunction CreateFunction(string name)
    {
        throw new UnsupportedException($"function '{name}'");
    }

    private IExpression ParsePrimary(Lexer lexer)
    {
        Lexer.Lexeme lexeme = lexer.Next();
        switch (lexeme.LexemeType)
        {
            case Lexer.LexemeType.String:
                return new StringValue(lexeme.Text);
            case Lexer.LexemeType.Integer:
                // int.Parse throws when an integer lexeme is too large for an int, such as
                // 99999999999.
                return new IntegerValue(int.Parse(lexeme.Text));
            case Lexer.LexemeType.Identifier:
                if (lexer.Peek().LexemeType != Lexer.LexemeType.LeftParen)
                    return new Identifier(Adapter, lexeme.Text);
                lexer.Next();
                var parameters = new List<IExpression>();
                // An empty argument list, as in f(), gives a call with no parameters.
                if (lexer.Peek().LexemeType == Lexer.LexemeType.RightParen)
                {
                    lexer.Next();
                }
                else
                {
                    while (true)
                    {
                        parameters.Add(ParsePrimary(lexer));
                        // Each argument must be followed by ',' or ')'; anything else, including
                        // End when the ')' is missing, throws UnbalancedException.
                        Lexer.Lexeme separator = lexer.Next();
                        if (separator.LexemeType == Lexer.LexemeType.RightParen)
                            break;
                        if (separator.LexemeType != Lexer.LexemeType.Comma)
                            throw new UnbalancedException("()");
                    }
                }
                // CreateFunction runs only after every argument has parsed, so argument errors are
                // reported before an unknown function name.
                return new FunctionCall(CreateFunction(lexeme.Text), parameters);
            default:
                throw new ParserException($"Unexpected '{lexeme.Text}' in expression");
        }
    }
}
