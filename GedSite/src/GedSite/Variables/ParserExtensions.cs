using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Token helpers for the parsers of other applications' templates.
/// </summary>
internal static class ParserExtensions
{
    /// <summary>
    /// Unless the template already uses <paramref name="variable"/>, appends the tokens of the
    /// group <c>&lt;prefix{variable}&gt;</c>, so a note is added after the text when there is one.
    /// The tokens are passed in because the parser's list is protected.
    /// </summary>
    public static void AddNoteTokens(this Parser parser, List<Token> tokens, string prefix, string variable)
    {
        foreach (var token in tokens)
        {
            if ((token.TokenType == Parser.TokenType.curlyText || token.TokenType == Parser.TokenType.Word)
                && (token.Text.EqualsIgnoreCase(variable) || token.Text.StartsWith(variable + ":", StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
        }

        tokens.Add(new Token(Parser.TokenType.formattingCode, "<"));
        if (prefix.Length > 0)
            tokens.Add(new Token(Parser.TokenType.Text, prefix));
        tokens.Add(new Token(Parser.TokenType.curlyText, variable));
        tokens.Add(new Token(Parser.TokenType.formattingOption, ">"));
    }
}
