using System.Collections;
using System.Text;

namespace CalnoVia.Scripting;

/// <summary>
/// The kind of an item of mixed content. Two sets of names are in use: StringLiteral is Literal,
/// Expression is TextScript and EqualExpression is EqualTextScript.
/// </summary>
public enum MixedContentItemType
{
    /// <summary>Text copied as it is.</summary>
    Literal,
    StringLiteral = Literal,
    /// <summary>A property key whose value is written: &lt;%$ key %&gt;.</summary>
    Value,
    /// <summary>C# statements: &lt;% statements %&gt;.</summary>
    TextScript,
    Expression = TextScript,
    /// <summary>A C# expression whose value is written: &lt;%= expression %&gt;.</summary>
    EqualTextScript,
    EqualExpression = EqualTextScript,
}

/// <summary>
/// One item of mixed content.
/// </summary>
public interface IMixedContentItem
{
    MixedContentItemType ItemType { get; }

    /// <summary>
    /// Names the item where it came from (the content's name and line), e.g. for a script.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Appends the item's text (for a literal, the text itself).
    /// </summary>
    void AppendToStringBuilder(StringBuilder sb);

    /// <summary>
    /// The literal text, the script code or the property key.
    /// </summary>
    string ToString();
}

/// <summary>
/// Text that mixes literal text with items marked ASP-style: <c>&lt;% statements %&gt;</c>,
/// <c>&lt;%= expression %&gt;</c> and <c>&lt;%$ property-key %&gt;</c>. Enumerating it gives the
/// items in order.
/// </summary>
public sealed class MixedContent : IEnumerable<IMixedContentItem>
{
    private const string kOpen = "<%";
    private const string kClose = "%>";

    private readonly List<IMixedContentItem> _items = [];

    public MixedContent(string text, string name)
    {
        int position = 0;
        while (position < text.Length)
        {
            int open = text.IndexOf(kOpen, position, StringComparison.Ordinal);
            if (open < 0)
            {
                Add(MixedContentItemType.Literal, text.Substring(position), name, text, position);
                break;
            }

            if (open > position)
                Add(MixedContentItemType.Literal, text.Substring(position, open - position), name, text, position);

            int close = text.IndexOf(kClose, open + kOpen.Length, StringComparison.Ordinal);
            if (close < 0)
                throw new FormatException($"'{kOpen}' without '{kClose}' in {name}, line {LineOf(text, open)}");

            int start = open + kOpen.Length;
            var itemType = MixedContentItemType.TextScript;
            if (start < close && text[start] == '=')
            {
                itemType = MixedContentItemType.EqualTextScript;
                start++;
            }
            else if (start < close && text[start] == '$')
            {
                itemType = MixedContentItemType.Value;
                start++;
            }

            string content = text.Substring(start, close - start);
            Add(itemType, itemType == MixedContentItemType.TextScript ? content : content.Trim(), name, text, open);
            position = close + kClose.Length;
        }
    }

    public IEnumerator<IMixedContentItem> GetEnumerator() => _items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private void Add(MixedContentItemType itemType, string content, string name, string text, int offset)
    {
        _items.Add(new MixedContentItem(itemType, content, $"{name}, line {LineOf(text, offset)}"));
    }

    private static int LineOf(string text, int offset)
    {
        int line = 1;
        for (int i = 0; i < offset; i++)
        {
            if (text[i] == '\n')
                line++;
        }
        return line;
    }

    private sealed class MixedContentItem : IMixedContentItem
    {
        private readonly string _content;

        public MixedContentItem(MixedContentItemType itemType, string content, string name)
        {
            ItemType = itemType;
            _content = content;
            Name = name;
        }

        public MixedContentItemType ItemType { get; }

        public string Name { get; }

        public void AppendToStringBuilder(StringBuilder sb) => sb.Append(_content);

        public override string ToString() => _content;
    }
}
