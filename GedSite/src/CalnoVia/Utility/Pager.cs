using System.Globalization;

namespace CalnoVia.Utility;

/// <summary>
/// Splits a list of items into pages of the handler's ItemsPerPage and hands each page and item
/// to the handler.
/// </summary>
public class Pager<T> : IPager<T>
{
    private readonly List<T> _items;
    private readonly IPagedItemHandler<T> _handler;
    // The index of each page's first item, and one past the last item at the end.
    private readonly List<int> _pageStarts;

    public Pager(List<T> items, IPagedItemHandler<T> handler)
        : this(items, handler, null)
    {
    }

    /// <param name="newPageBefore">Tells, for an item index and the number of items already on
    /// the page, whether the item must start a new page even though the page is not full.</param>
    protected Pager(List<T> items, IPagedItemHandler<T> handler, Func<int, int, bool>? newPageBefore)
    {
        _items = items;
        _handler = handler;
        _pageStarts = GetPageStarts(newPageBefore);
        CurrentPage = PageCount > 0 ? 1 : 0;
    }

    public int CurrentPage { get; private set; }

    public int FirstPage => 1;

    public int LastPage => PageCount;

    public int PreviousPage => CurrentPage > 1 ? CurrentPage - 1 : 0;

    public int NextPage => CurrentPage < PageCount ? CurrentPage + 1 : 0;

    public int PageCount => _pageStarts.Count - 1;

    public int ItemCount => _items.Count;

    public T Item { get; private set; } = default!;

    /// <summary>
    /// Renders every page: CollectionStart, then for each page PageStart, RenderItem for each of
    /// its items and PageEnd, then CollectionEnd.
    /// </summary>
    public void RenderCollection()
    {
        _handler.CollectionStart(this, _items);
        for (int page = 1; page <= PageCount; page++)
        {
            CurrentPage = page;
            int first = _pageStarts[page - 1];
            int end = _pageStarts[page];
            Item = _items[first];
            _handler.PageStart(this, _items, page, first, end - 1);
            for (int i = first; i < end; i++)
            {
                Item = _items[i];
                _handler.RenderItem(this, _items, Item);
            }
            _handler.PageEnd(this, _items, page, first, end - 1);
        }
        _handler.CollectionEnd(this, _items);
    }

    private List<int> GetPageStarts(Func<int, int, bool>? newPageBefore)
    {
        var starts = new List<int>();
        int perPage = _handler.ItemsPerPage;
        int onPage = 0;
        for (int i = 0; i < _items.Count; i++)
        {
            if (i == 0 || perPage > 0 && onPage >= perPage || onPage > 0 && newPageBefore?.Invoke(i, onPage) == true)
            {
                starts.Add(i);
                onPage = 0;
            }
            onPage++;
        }
        starts.Add(_items.Count);
        return starts;
    }
}

/// <summary>
/// A pager over items in groups (the items come sorted by group). A group may run on over a page
/// break, but a new group does not start on a page with fewer free places than the handler's
/// Reserve.
/// </summary>
public class PagerByGroups<T> : Pager<T> where T : IPagerByGroupsKey
{
    public PagerByGroups(IEnumerable<T> items, IPagedItemHandler<T> handler, CultureInfo sortCulture)
        : this(items.ToList(), handler, sortCulture)
    {
    }

    private PagerByGroups(List<T> items, IPagedItemHandler<T> handler, CultureInfo sortCulture)
        : base(items, handler, (index, onPage) => StartsGroup(items, index, sortCulture) && handler.ItemsPerPage > 0 && handler.ItemsPerPage - onPage < handler.Reserve)
    {
    }

    private static bool StartsGroup(List<T> items, int index, CultureInfo culture)
    {
        return string.Compare(items[index - 1].GroupKey, items[index].GroupKey, culture, CompareOptions.IgnoreCase) != 0;
    }
}

/// <summary>
/// Pages whose items were already grouped by page number.
/// </summary>
public class PagerByGrouping<T>
{
    private readonly List<int> _pageNumbers;

    public PagerByGrouping(IEnumerable<IGrouping<int, T>> pages)
    {
        Pages = pages.OrderBy(p => p.Key).ToList();
        _pageNumbers = Pages.Select(p => p.Key).ToList();
    }

    /// <summary>
    /// The pages in page number order.
    /// </summary>
    public IEnumerable<IGrouping<int, T>> Pages { get; }

    public int Count => _pageNumbers.Count;

    public int FirstPage => _pageNumbers.Count > 0 ? _pageNumbers[0] : 0;

    public int LastPage => _pageNumbers.Count > 0 ? _pageNumbers[_pageNumbers.Count - 1] : 0;

    /// <summary>
    /// The used page number before the page, or 0 when there is none.
    /// </summary>
    public int PreviousPage(int page)
    {
        int index = _pageNumbers.BinarySearch(page);
        if (index < 0)
            index = ~index;
        return index > 0 ? _pageNumbers[index - 1] : 0;
    }

    /// <summary>
    /// The used page number after the page, or 0 when there is none.
    /// </summary>
    public int NextPage(int page)
    {
        int index = _pageNumbers.BinarySearch(page);
        index = index < 0 ? ~index : index + 1;
        return index < _pageNumbers.Count ? _pageNumbers[index] : 0;
    }
}
