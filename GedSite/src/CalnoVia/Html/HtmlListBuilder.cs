namespace CalnoVia.Html;

/// <summary>
/// Writes the list that page items are gathered into: ul/li, ol/li, dl/dt/dd, or a plain div per
/// item when the list element is empty.
/// </summary>
public class HtmlListBuilder
{
    private readonly HtmlBuilder _html;

    /// <summary>
    /// Creates a list helper with no description element.
    /// </summary>
    public HtmlListBuilder(HtmlBuilder html, string listElement, string itemElement)
        : this(html, listElement, itemElement, string.Empty)
    {
    }

    /// <summary>
    /// Creates a list helper; descriptions go in their own element (dd) after each item.
    /// </summary>
    public HtmlListBuilder(HtmlBuilder html, string listElement, string itemElement, string descriptionElement)
    {
        _html = html;
        ListElement = listElement;
        ItemElement = itemElement;
        DescriptionElement = descriptionElement;
    }

    /// <summary>
    /// The list element; empty when the items stand alone.
    /// </summary>
    public string ListElement { get; }

    /// <summary>
    /// The element around each item.
    /// </summary>
    public string ItemElement { get; }

    /// <summary>
    /// The element around each description; empty when the description goes inside the item.
    /// </summary>
    public string DescriptionElement { get; }

    /// <summary>
    /// Pre-formatted attributes of the list element (from <see cref="HtmlUtility"/>).
    /// </summary>
    public string ListAttributes { get; set; } = string.Empty;

    /// <summary>
    /// Pre-formatted attributes of each item element.
    /// </summary>
    public string ItemAttributes { get; set; } = string.Empty;

    /// <summary>
    /// Pre-formatted attributes of each description element.
    /// </summary>
    public string DescriptionAttributes { get; set; } = string.Empty;

    /// <summary>
    /// Writes the list's open tag (nothing when there is no list element).
    /// </summary>
    public void Open()
    {
        if (ListElement.Length == 0)
            return;
        _html.Append('<').Append(ListElement);
        if (!string.IsNullOrWhiteSpace(ListAttributes))
            _html.Append(' ').Append(ListAttributes.Trim());
        _html.Append('>');
    }

    /// <summary>
    /// Writes the list's end tag (nothing when there is no list element).
    /// </summary>
    public void Close()
    {
        if (ListElement.Length == 0)
            return;
        _html.Append("</").Append(ListElement).Append('>');
    }

    /// <summary>
    /// Writes one item. A description that is not empty goes in the description element when there
    /// is one, else after the item's text inside the item.
    /// </summary>
    public void Add(string itemHtml, string? description)
    {
        var hasDescription = !string.IsNullOrEmpty(description);
        if (DescriptionElement.Length == 0)
        {
            _html.Tag(ItemElement, hasDescription ? itemHtml + " " + description : itemHtml, ItemAttributes);
            return;
        }
        _html.Tag(ItemElement, itemHtml, ItemAttributes);
        if (hasDescription)
            _html.Tag(DescriptionElement, description, DescriptionAttributes);
    }
}
