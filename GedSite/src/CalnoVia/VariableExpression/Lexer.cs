/*
 * Turns expression text into a flat list of lexemes that always ends with an End lexeme, which a
 * parser then walks with Peek and Next. Tokenize must run before Peek or Next, because the list
 * starts empty and only Tokenize adds End. Each Tokenize call clears the previous lexemes and
 * position, so one lexer can be reused for several expressions. Errors in the text are thrown
 * during Tokenize, before any parsing starts.
 */
using System.Text;
using CalnoVia.VariableFormatter;

namespace CalnoVia.VariableExpression;

/// <summary>
/// Splits an expression into lexemes: "strings" (a doubled quote stands for one), integers,
/// identifiers (words, or data references between '%' characters, which
/// <see cref="ResolveIdentifier"/> maps), parentheses and commas.
/// </summary>
public class Lexer
{
    public enum LexemeType
    {
        Identifier,
        String,
        Integer,
        LeftParen,
        RightParen,
        Comma,
        End,
    }

    public sealed class Lexeme
    {
        public Lexeme(LexemeType lexemeType, string text)
        {
            LexemeType = lexemeType;
            Text = text;
        }

        public LexemeType LexemeType { get; }

        public string Text { get; }
    }

    private const char kDataReferenceChar = '%';

    private readonly List<Lexeme> _lexemes = [];
    /// <summary>
    /// Index into _lexemes of the next lexeme to read.
    /// </summary>
    private int _position;

    public void Tokenize(string text)
    {
        _lexemes.Clear();
        _position = 0;

        int i = 0;
        while (i < text.Length)
        {
            char c = text[i];
            if (char.IsWhiteSpace(c))
            {
                i++;
            }
            else if (c == '(' || c == ')' || c == ',')
            {
                _lexemes.Add(new Lexeme(c == '(' ? LexemeType.LeftParen : c == ')' ? LexemeType.RightParen : LexemeType.Comma, c.ToString()));
                i++;
            }
            else if (c == '"')
            {
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= text.Length)
                        throw new ParserException($"Unterminated string in '{text}'");
                    if (text[i] == '"')
                    {
                        // Inside a string a doubled quote stands for one quote, so "a""b" gives
                        // the text a"b; a single quote closes the string.
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            sb.Append('"');
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    sb.Append(text[i++]);
                }
                _lexemes.Add(new Lexeme(LexemeType.String, sb.ToString()));
            }
            else if (char.IsDigit(c) || (c == '-' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
            {
                // A '-' counts as a minus sign only right before a digit, so "-5" is one lexeme.
                // Only digits are read, so in "1.5" the '.' reaches the final branch and throws.
                int start = i++;
                while (i < text.Length && char.IsDigit(text[i]))
                    i++;
                _lexemes.Add(new Lexeme(LexemeType.Integer, text.Substring(start, i - start)));
            }
            else if (c == kDataReferenceChar)
            {
                // A data reference runs to the next '%', and both '%' characters go to
                // ResolveIdentifier, so the base lexer keeps "%a%" as written.
                int end = text.IndexOf(kDataReferenceChar, i + 1);
                if (end < 0)
                    throw new UnbalancedException("%%");
                _lexemes.Add(new Lexeme(LexemeType.Identifier, ResolveIdentifier(text.Substring(i, end - i + 1))));
                i = end + 1;
            }
            else if (char.IsLetter(c) || c == '_')
            {
                int start = i++;
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                    i++;
                _lexemes.Add(new Lexeme(LexemeType.Identifier, text.Substring(start, i - start)));
            }
            else
            {
                throw new ParserException($"Unexpected '{c}' in '{text}'");
            }
        }

        _lexemes.Add(new Lexeme(LexemeType.End, string.Empty));
    }

    public Lexeme Peek() => _lexemes[_position];

    /// <summary>
    /// Stops at the End lexeme and keeps returning it, so reading too far gives End instead of an
    /// index error.
    /// </summary>
    public Lexeme Next() => _position < _lexemes.Count - 1 ? _lexemes[_position++] : _lexemes[_position];

    /// <summary>
    /// Maps a data reference (with its '%' characters); the base keeps it as written.
    /// </summary>
    protected virtual string ResolveIdentifier(string dataReference) => dataReference;
}
