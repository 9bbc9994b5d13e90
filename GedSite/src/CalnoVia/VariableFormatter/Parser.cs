using System.Text;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// Parses a template into the list of items the <see cref="Formatter"/> runs. The default syntax:
/// <c>[CODE:option...]</c> is a variable; <c>&lt;...&gt;</c> is a group that is dropped when a
/// variable inside it emits nothing; <c>|</c> separates the alternatives of a group, the first that
/// succeeds standing; a backslash escapes a token character. Derived parsers change the token
/// characters and adjust the tokens and items through the protected hooks.
/// </summary>
public class Parser
{
    /// <summary>
    /// Token types. Two naming schemes are in use: <see cref="variable"/> is the same as
    /// <see cref="Text"/> (literal text outside a variable).
    /// </summary>
    public enum TokenType
    {
        /// <summary>Deleted; removed by PackTokens.</summary>
        none,
        /// <summary>Literal text outside any variable.</summary>
        Text,
        /// <summary>Same as Text.</summary>
        variable = Text,
        /// <summary>The text inside a [...] variable.</summary>
        Word,
        VariableStart,
        VariableEnd,
        /// <summary>Opens a conditional group.</summary>
        formattingCode,
        /// <summary>Closes a conditional group.</summary>
        formattingOption,
        /// <summary>Separates the alternatives of a group.</summary>
        optionDelimiter,
        curlyOpen,
        curlyClose,
        /// <summary>The text inside a {...} variable.</summary>
        curlyText,
        /// <summary>A function call, parsed by ItemFromFunctionCall.</summary>
        functionCall,
    }

    private const char kDefaultEscapeCharacter = '\\';
    private const char kOptionDelimiter = ':';

    /// <summary>
    /// The characters that act as tokens outside a variable.
    /// </summary>
    protected Dictionary<char, TokenType> tokenTypeByChar;

    protected char escapeCharacter;

    /// <summary>
    /// The tokens of the template being parsed.
    /// </summary>
    protected List<Token> tokens = [];

    /// <summary>
    /// The items of the template being parsed; the last is always an <see cref="EmitEnd"/>.
    /// </summary>
    protected List<IEmitter> items = [];

    /// <summary>
    /// The characters the escape character escapes; before any other character it stays literal,
    /// so Windows paths survive.
    /// </summary>
    private HashSet<char> _symbolCharacters = [];

    public Parser()
    {
        tokenTypeByChar = new();
        SetTokenCharacter('[', TokenType.VariableStart);
        SetTokenCharacter(']', TokenType.VariableEnd);
        SetTokenCharacter('<', TokenType.formattingCode);
        SetTokenCharacter('>', TokenType.formattingOption);
        SetTokenCharacter('|', TokenType.optionDelimiter);
        escapeCharacter = kDefaultEscapeCharacter;
        SetSymbolCharacters();
    }

    /// <summary>
    /// Parses <paramref name="format"/>; throws <see cref="UnbalancedException"/>,
    /// <see cref="UnsupportedException"/> or <see cref="ParserException"/>.
    /// </summary>
    public List<IEmitter> ParseFormat(string format)
    {
        tokens = Tokenize(format ?? string.Empty);
        AdjustTokens();
        items = BuildItems();
        items.Add(new EmitEnd());
        AdjustItems();
        return items;
    }

    protected void SetTokenCharacter(char c, TokenType tokenType)
    {
        tokenTypeByChar[c] = tokenType;
    }

    /// <summary>
    /// Sets the characters the escape character applies to from the token table; call it after
    /// the table and the escape character are set.
    /// </summary>
    protected void SetSymbolCharacters()
    {
        _symbolCharacters = [.. tokenTypeByChar.Keys, escapeCharacter, kOptionDelimiter];
    }

    /// <summary>
    /// Removes the tokens marked <see cref="TokenType.none"/> from <paramref name="start"/> on.
    /// </summary>
    protected void PackTokens(int start)
    {
        for (int i = tokens.Count - 1; i >= start; i--)
        {
            if (tokens[i].TokenType == TokenType.none)
                tokens.RemoveAt(i);
        }
    }

    /// <summary>
    /// Called after the template is split into tokens.
    /// </summary>
    protected virtual void AdjustTokens()
    {
    }

    /// <summary>
    /// Called after the items are built (the last being an EmitEnd).
    /// </summary>
    protected virtual void AdjustItems()
    {
    }

    /// <summary>
    /// Gives the option-map key to try for an option the map does not have for the variable;
    /// an empty string means none.
    /// </summary>
    protected virtual string AdjustUnmappedOption(string variable, string option)
    {
        return string.Empty;
    }

    /// <summary>
    /// Maps a variable name that is not in the map; the base rejects it.
    /// </summary>
    protected virtual VariableMapInfo AdjustUnmappedVariable(string text, string inputName, string inputOptions)
    {
        throw new UnsupportedException($"variable '{inputName}'");
    }

    /// <summary>
    /// Parses a function call; the base syntax has none.
    /// </summary>
    protected virtual IEmitter ItemFromFunctionCall(string text)
    {
        throw new UnsupportedException($"function '{text}'");
    }

    protected static void AddVariableMapInfo(Dictionary<string, VariableMapInfo> map, VariableMapInfo vmi)
    {
        map[vmi.InputVariable] = vmi;
    }

    /// <summary>
    /// Maps a variable of another application's syntax, "name[:option...]", to this program's
    /// variable text, through the variable map and the option map. An option the option map maps
    /// to "IGNORE" is dropped; one found nowhere passes through unchanged. A person variable with
    /// options gets ":N" (name) before them.
    /// </summary>
    protected string MapVariable(Dictionary<string, VariableMapInfo> map, Dictionary<string, string> optionMap, char optionDelimiter, string text)
    {
        int index = text.IndexOf(optionDelimiter);
        string name = index < 0 ? text : text.Substring(0, index);
        string options = index < 0 ? string.Empty : text.Substring(index + 1);

        // An unmapped variable was read whole by the hook, so only the options it gives apply.
        if (!map.TryGetValue(name, out VariableMapInfo vmi))
        {
            vmi = AdjustUnmappedVariable(text, name, options);
            options = string.Empty;
        }

        options = vmi.InputOptions ?? options;

        var sb = new StringBuilder(vmi.OutputText);
        var mappedOptions = new List<string>();
        if (options.Length > 0)
        {
            foreach (var option in options.Split(optionDelimiter))
            {
                if (option.Length == 0)
                    continue;

                if (!optionMap.TryGetValue($"{vmi.OptionMapVariable}{optionDelimiter}{option}", out string mapped))
                {
                    string key = AdjustUnmappedOption(vmi.InputVariable, option);
                    if (key.Length == 0 || !optionMap.TryGetValue(key, out mapped))
                        mapped = option;
                }

                if (mapped != "IGNORE")
                    mappedOptions.Add(mapped);
            }
        }

        if (vmi.IsPersonVariable && mappedOptions.Count > 0)
            sb.Append(kOptionDelimiter).Append('N');

        foreach (var option in mappedOptions)
            sb.Append(kOptionDelimiter).Append(option);

        return sb.ToString();
    }

    /// <summary>
    /// Splits the template into tokens. Inside a variable only its closing character (and the
    /// escape character) counts; escapes are kept in the token text.
    /// </summary>
    private List<Token> Tokenize(string format)
    {
        var list = new List<Token>();
        var sb = new StringBuilder();
        TokenType closing = TokenType.none;
        TokenType inner = TokenType.none;

        for (int i = 0; i < format.Length; i++)
        {
            char c = format[i];
            if (c == escapeCharacter && i + 1 < format.Length && _symbolCharacters.Contains(format[i + 1]))
            {
                sb.Append(c).Append(format[i + 1]);
                i++;
                continue;
            }

            bool isToken = tokenTypeByChar.TryGetValue(c, out TokenType tokenType);
            if (closing != TokenType.none)
            {
                // Inside a variable.
                if (isToken && tokenType == closing)
                {
                    list.Add(new Token(inner, sb.ToString()));
                    sb.Clear();
                    list.Add(new Token(closing, c.ToString()));
                    closing = TokenType.none;
                }
                else
                {
                    sb.Append(c);
                }
                continue;
            }

            if (!isToken)
            {
                sb.Append(c);
                continue;
            }

            if (sb.Length > 0)
            {
                list.Add(new Token(TokenType.Text, sb.ToString()));
                sb.Clear();
            }

            switch (tokenType)
            {
                case TokenType.VariableStart:
                    closing = TokenType.VariableEnd;
                    inner = TokenType.Word;
                    break;
                case TokenType.curlyOpen:
                    closing = TokenType.curlyClose;
                    inner = TokenType.curlyText;
                    break;
                case TokenType.VariableEnd:
                    throw new UnbalancedException(Pair(TokenType.VariableStart, TokenType.VariableEnd));
                case TokenType.curlyClose:
                    throw new UnbalancedException(Pair(TokenType.curlyOpen, TokenType.curlyClose));
            }
            list.Add(new Token(tokenType, c.ToString()));
        }

        if (closing == TokenType.VariableEnd)
            throw new UnbalancedException(Pair(TokenType.VariableStart, TokenType.VariableEnd));
        if (closing == TokenType.curlyClose)
            throw new UnbalancedException(Pair(TokenType.curlyOpen, TokenType.curlyClose));

        if (sb.Length > 0)
            list.Add(new Token(TokenType.Text, sb.ToString()));

        return list;
    }

    /// <summary>
    /// Builds the items from the tokens, linking each group's start and alternatives to the next
    /// alternative and to the group's end.
    /// </summary>
    private List<IEmitter> BuildItems()
    {
        var list = new List<IEmitter>();
        var groups = new Stack<List<EmitGroupItem>>();

        foreach (Token token in tokens)
        {
            switch (token.TokenType)
            {
                case TokenType.Text:
                    if (token.Text.Length > 0)
                        list.Add(new EmitText(token.Text, RemoveEscapes(token.Text)));
                    break;
                case TokenType.Word:
                case TokenType.curlyText:
                    list.Add(new EmitVariable(token.Text));
                    break;
                case TokenType.functionCall:
                    list.Add(ItemFromFunctionCall(token.Text));
                    break;
                case TokenType.formattingCode:
                    var start = new EmitGroupStart();
                    groups.Push([start]);
                    list.Add(start);
                    break;
                case TokenType.optionDelimiter:
                    if (groups.Count == 0)
                    {
                        list.Add(new EmitText(token.Text, token.Text));
                        break;
                    }
                    var alternative = new EmitAlternative();
                    groups.Peek()[^1].NextIndex = list.Count;
                    groups.Peek().Add(alternative);
                    list.Add(alternative);
                    break;
                case TokenType.formattingOption:
                    if (groups.Count == 0)
                        throw new UnbalancedException(Pair(TokenType.formattingCode, TokenType.formattingOption));
                    var group = groups.Pop();
                    group[^1].NextIndex = list.Count;
                    foreach (var item in group)
                        item.EndIndex = list.Count;
                    list.Add(new EmitGroupEnd());
                    break;
            }
        }

        if (groups.Count > 0)
            throw new UnbalancedException(Pair(TokenType.formattingCode, TokenType.formattingOption));

        return list;
    }

    /// <summary>
    /// Removes the escape character before the characters it escapes.
    /// </summary>
    protected string RemoveEscapes(string text)
    {
        if (text.IndexOf(escapeCharacter) < 0)
            return text;

        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == escapeCharacter && i + 1 < text.Length && _symbolCharacters.Contains(text[i + 1]))
                i++;
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    private string Pair(TokenType open, TokenType close)
    {
        return $"{CharacterOf(open)}{CharacterOf(close)}";
    }

    private string CharacterOf(TokenType tokenType)
    {
        foreach (var pair in tokenTypeByChar)
        {
            if (pair.Value == tokenType)
                return pair.Key.ToString();
        }
        return string.Empty;
    }
}
