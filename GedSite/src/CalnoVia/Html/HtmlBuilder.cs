using System.Globalization;
using System.Text;

namespace CalnoVia.Html;

/// <summary>
/// Writes HTML (or XML) into a <see cref="System.Text.StringBuilder"/>. It keeps the names of the
/// open elements so that <see cref="TagClose"/> writes the matching end tag. Text given to the
/// Append methods and to tag content is raw HTML and is not encoded.
/// </summary>
public class HtmlBuilder : IHtmlBuilder
{
    private static readonly HashSet<string> _voidElements = new(StringComparer.OrdinalIgnoreCase)
    {
        "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr",
    };

    private readonly StringBuilder _sb;
    private readonly Stack<string> _openTags = new();
    private string? _startedTag;

    /// <summary>
    /// Creates a builder with an empty buffer.
    /// </summary>
    public HtmlBuilder()
        : this(new StringBuilder())
    {
    }

    /// <summary>
    /// Creates a builder with an empty buffer of the given capacity.
    /// </summary>
    public HtmlBuilder(int capacity)
        : this(new StringBuilder(capacity))
    {
    }

    /// <summary>
    /// Creates a builder that writes into the given buffer.
    /// </summary>
    public HtmlBuilder(StringBuilder sb)
    {
        _sb = sb;
    }

    /// <summary>
    /// Creates a builder that writes into the given buffer with the given list builder, if any.
    /// </summary>
    public HtmlBuilder(StringBuilder sb, HtmlListBuilder? listBuilder)
        : this(sb)
    {
        ListBuilder = listBuilder!;
    }

    /// <summary>
    /// True when void elements are closed XHTML style (<c>&lt;br /&gt;</c>).
    /// </summary>
    public bool IsXHtml { get; set; }

    /// <summary>
    /// The buffer the output is written into.
    /// </summary>
    public StringBuilder StringBuilder => _sb;

    /// <summary>
    /// The length of the output; setting a smaller value rolls the output back.
    /// </summary>
    public int Length
    {
        get => _sb.Length;
        set => _sb.Length = value;
    }

    /// <summary>
    /// The list helper that list items write through; null until one is set.
    /// </summary>
    public HtmlListBuilder ListBuilder { get; set; }

    /// <summary>
    /// Sets a plain list helper for the list element (ul, ol or dl).
    /// </summary>
    public void SetListBuilder(string listElement)
    {
        ListBuilder = listElement == "dl"
            ? new HtmlListBuilder(this, listElement, "dt", "dd")
            : new HtmlListBuilder(this, listElement, "li");
    }

    /// <summary>
    /// True for the elements that have no content and no end tag.
    /// </summary>
    public static bool IsVoidElement(string name) => _voidElements.Contains(name);

    /// <summary>
    /// Convert text to html replacing line breaks with the break tag.
    /// </summary>
    public static string TextToHtml(string? text, string breakTag)
    {
        if (string.IsNullOrEmpty(text))
            return text ?? string.Empty;
        return text!.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", breakTag);
    }

    /// <summary>
    /// Empties the buffer and forgets the open elements.
    /// </summary>
    public HtmlBuilder Clear()
    {
        _sb.Clear();
        _openTags.Clear();
        _startedTag = null;
        return this;
    }

    #region Append

    public HtmlBuilder Append(string? text)
    {
        _sb.Append(text);
        return this;
    }

    public HtmlBuilder Append(char c)
    {
        _sb.Append(c);
        return this;
    }

    public HtmlBuilder Append(int value)
    {
        _sb.Append(value.ToString(CultureInfo.InvariantCulture));
        return this;
    }

    public HtmlBuilder Append(StringBuilder? sb)
    {
        _sb.Append(sb);
        return this;
    }

    public HtmlBuilder Append(HtmlBuilder? other)
    {
        if (other is not null)
            _sb.Append(other._sb);
        return this;
    }

    public HtmlBuilder Append(ReadOnlySpan<char> text)
    {
        _sb.Append(text.ToString());
        return this;
    }

    /// <summary>
    /// Appends the formatted text (<see cref="StringBuilder.AppendFormat(string, object[])"/>).
    /// </summary>
    public HtmlBuilder Append(string format, params object?[] args)
    {
        _sb.AppendFormat(format, args);
        return this;
    }

    public HtmlBuilder AppendFormat(string format, params object?[] args)
    {
        _sb.AppendFormat(format, args);
        return this;
    }

    public HtmlBuilder AppendLine()
    {
        _sb.AppendLine();
        return this;
    }

    public HtmlBuilder AppendLine(string? text)
    {
        _sb.AppendLine(text);
        return this;
    }

    /// <summary>
    /// Appends the character unless the output is empty or already ends with it.
    /// </summary>
    public HtmlBuilder ConditionalAppend(char c)
    {
        if (_sb.Length > 0 && _sb[_sb.Length - 1] != c)
            _sb.Append(c);
        return this;
    }

    /// <summary>
    /// Writes <c>&lt;!-- text --&gt;</c>.
    /// </summary>
    public HtmlBuilder Comment(string text)
    {
        _sb.Append("<!-- ").Append(text).Append(" -->");
        return this;
    }

    public HtmlBuilder Comment(string format, params object?[] args)
    {
        return Comment(string.Format(CultureInfo.InvariantCulture, format, args));
    }

    #endregion

    #region Tags

    /// <summary>
    /// Writes <c>&lt;name</c>; attributes follow, then <see cref="TagOpenEnd"/>.
    /// </summary>
    public HtmlBuilder TagOpenStart(string name)
    {
        _sb.Append('<').Append(name);
        _startedTag = name;
        return this;
    }

    /// <summary>
    /// Ends the open tag begun by <see cref="TagOpenStart"/>. A void element is ended at once and
    /// needs no <see cref="TagClose"/>.
    /// </summary>
    public HtmlBuilder TagOpenEnd()
    {
        var name = _startedTag ?? string.Empty;
        _startedTag = null;
        if (IsVoidElement(name))
        {
            _sb.Append(IsXHtml ? " />" : ">");
        }
        else
        {
            _sb.Append('>');
            _openTags.Push(name);
        }
        return this;
    }

    /// <summary>
    /// Writes an open tag; each attribute is a complete <c>name="value"</c> string, and empty ones
    /// are skipped.
    /// </summary>
    public HtmlBuilder TagOpen(string name, params string[] attributes)
    {
        TagOpenStart(name);
        AppendAttributes(attributes);
        return TagOpenEnd();
    }

    /// <summary>
    /// Writes a whole element: open tag, content and end tag. A void element gets no content and no
    /// end tag.
    /// </summary>
    public HtmlBuilder Tag(string name, string? content, params string[] attributes)
    {
        _sb.Append('<').Append(name);
        AppendAttributes(attributes);
        if (IsVoidElement(name))
        {
            _sb.Append(IsXHtml ? " />" : ">");
        }
        else
        {
            _sb.Append('>').Append(content).Append("</").Append(name).Append('>');
        }
        return this;
    }

    /// <summary>
    /// Writes the end tag of the element opened last.
    /// </summary>
    public HtmlBuilder TagClose()
    {
        _sb.Append("</").Append(_openTags.Pop()).Append('>');
        return this;
    }

    private void AppendAttributes(string[]? attributes)
    {
        if (attributes is null)
            return;
        foreach (var attribute in attributes)
        {
            if (string.IsNullOrWhiteSpace(attribute))
                continue;
            _sb.Append(' ').Append(attribute.Trim());
        }
    }

    #endregion

    #region Attributes

    /// <summary>
    /// Writes <c> name="value"</c>.
    /// </summary>
    public HtmlBuilder Attribute(string name, string? value)
    {
        _sb.Append(' ').Append(name).Append("=\"");
        AppendAttributeValue(value);
        _sb.Append('"');
        return this;
    }

    public HtmlBuilder Attribute(string name, int value)
    {
        return Attribute(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public HtmlBuilder Attribute(ReadOnlySpan<char> name, ReadOnlySpan<char> value)
    {
        return Attribute(name.ToString(), value.ToString());
    }

    /// <summary>
    /// Writes <c> name="valueStart</c> and leaves the value open for Append and AttributeAdd,
    /// until <see cref="AttributeEnd()"/>.
    /// </summary>
    public HtmlBuilder AttributeStart(string name, string? valueStart)
    {
        _sb.Append(' ').Append(name).Append("=\"").Append(valueStart);
        return this;
    }

    public HtmlBuilder AttributeStart(ReadOnlySpan<char> name, ReadOnlySpan<char> valueStart)
    {
        return AttributeStart(name.ToString(), valueStart.ToString());
    }

    /// <summary>
    /// Adds the separator and value to the open attribute, when the value is not empty.
    /// </summary>
    public HtmlBuilder AttributeAdd(string? value, string separator = " ")
    {
        if (!string.IsNullOrEmpty(value))
            _sb.Append(separator).Append(value);
        return this;
    }

    public HtmlBuilder AttributeAdd(ReadOnlySpan<char> value, string separator = " ")
    {
        return AttributeAdd(value.ToString(), separator);
    }

    /// <summary>
    /// Ends the open attribute.
    /// </summary>
    public HtmlBuilder AttributeEnd()
    {
        _sb.Append('"');
        return this;
    }

    /// <summary>
    /// Adds the value (as <see cref="AttributeAdd(string, string)"/>) and ends the open attribute.
    /// </summary>
    public HtmlBuilder AttributeEnd(string? value, string separator)
    {
        return AttributeAdd(value, separator).AttributeEnd();
    }

    public HtmlBuilder AttributeEnd(ReadOnlySpan<char> value, string separator)
    {
        return AttributeEnd(value.ToString(), separator);
    }

    /// <summary>
    /// Writes <c> class="a b"</c> from the classes that are not empty; nothing when all are empty.
    /// </summary>
    public HtmlBuilder AttributeClass(params string?[] classes)
    {
        var value = HtmlUtility.JoinClasses(classes);
        if (value.Length > 0)
            Attribute("class", value);
        return this;
    }

    public HtmlBuilder AttributeClass(ReadOnlySpan<char> cssClass)
    {
        return AttributeClass(cssClass.ToString());
    }

    public HtmlBuilder AttributeClass(ReadOnlySpan<char> cssClass1, ReadOnlySpan<char> cssClass2)
    {
        return AttributeClass(cssClass1.ToString(), cssClass2.ToString());
    }

    /// <summary>
    /// Writes <c> id="id"</c>; nothing when the id is empty.
    /// </summary>
    public HtmlBuilder AttributeId(string? id)
    {
        if (!string.IsNullOrEmpty(id))
            Attribute("id", id);
        return this;
    }

    public HtmlBuilder AttributeId(ReadOnlySpan<char> id)
    {
        return AttributeId(id.ToString());
    }

    /// <summary>
    /// Writes <c> id="prefixN"</c>.
    /// </summary>
    public HtmlBuilder AttributeId(ReadOnlySpan<char> prefix, int id)
    {
        return AttributeId(prefix.ToString() + id.ToString(CultureInfo.InvariantCulture));
    }

    public HtmlBuilder AttributeHRef(string? href)
    {
        return Attribute("href", href);
    }

    public HtmlBuilder AttributeHRef(ReadOnlySpan<char> href)
    {
        return AttributeHRef(href.ToString());
    }

    public HtmlBuilder AttributeSrc(string? src)
    {
        return Attribute("src", src);
    }

    public HtmlBuilder AttributeSrc(ReadOnlySpan<char> src)
    {
        return AttributeSrc(src.ToString());
    }

    /// <summary>
    /// Writes <c> style="…"</c>; nothing when the style is empty.
    /// </summary>
    public HtmlBuilder AttributeStyle(string? style)
    {
        if (!string.IsNullOrEmpty(style))
            Attribute("style", style);
        return this;
    }

    public HtmlBuilder AttributeStyle(ReadOnlySpan<char> style)
    {
        return AttributeStyle(style.ToString());
    }

    /// <summary>
    /// Writes <c> title="…"</c>, also when the title is empty.
    /// </summary>
    public HtmlBuilder AttributeTitle(string? title)
    {
        return Attribute("title", title);
    }

    public HtmlBuilder AttributeTitle(ReadOnlySpan<char> title)
    {
        return AttributeTitle(title.ToString());
    }

    private void AppendAttributeValue(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return;
        _sb.Append(HtmlUtility.EscapeQuotes(value!));
    }

    #endregion

    /// <summary>
    /// The output written so far.
    /// </summary>
    public override string ToString() => _sb.ToString();

    IHtmlBuilder IHtmlBuilder.Append(string? text) => Append(text);

    IHtmlBuilder IHtmlBuilder.TagOpen(string name, params string[] attributes) => TagOpen(name, attributes);

    IHtmlBuilder IHtmlBuilder.TagClose() => TagClose();
}
