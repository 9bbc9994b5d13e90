namespace CalnoVia.Text;

/// <summary>
/// A cursor that reads a text one character at a time.
/// </summary>
public class TextParser
{
    private string _text = string.Empty;
    private int _position;

    /// <summary>
    /// Starts reading the text from its first character.
    /// </summary>
    public void Reset(string text)
    {
        _text = text ?? string.Empty;
        _position = 0;
    }

    /// <summary>
    /// True when every character has been read.
    /// </summary>
    public bool EndOfText => _position >= _text.Length;

    /// <summary>
    /// The current character, or '\0' at the end of the text.
    /// </summary>
    public char Peek()
    {
        return EndOfText ? '\0' : _text[_position];
    }

    /// <summary>
    /// Moves to the next character.
    /// </summary>
    public void MoveAhead()
    {
        if (_position < _text.Length)
            _position++;
    }
}
