using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Takes back the text appended to a builder after this scraper was made.
/// </summary>
public class StringBuilderScraper
{
    private readonly StringBuilder _sb;
    private readonly int _start;

    /// <summary>
    /// Remembers where the builder's text ends now.
    /// </summary>
    public StringBuilderScraper(StringBuilder sb)
    {
        _sb = sb;
        _start = sb.Length;
    }

    /// <summary>
    /// Returns the text appended since the scraper was made and removes it from the builder.
    /// </summary>
    public string Scrape()
    {
        if (_sb.Length <= _start)
            return string.Empty;
        string text = _sb.ToString(_start, _sb.Length - _start);
        _sb.Length = _start;
        return text;
    }
}
