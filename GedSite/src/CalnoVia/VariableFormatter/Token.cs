namespace CalnoVia.VariableFormatter;

/// <summary>
/// One piece of a template found by the parser: a run of text, a token character or a variable
/// name. A class, so parsers can change the type and text of a token in the list in place.
/// </summary>
public class Token
{
    public Token(Parser.TokenType tokenType, string text)
    {
        TokenType = tokenType;
        Text = text;
    }

    public Parser.TokenType TokenType { get; set; }

    public string Text { get; set; }

    public override string ToString() => $"{TokenType}: {Text}";
}
