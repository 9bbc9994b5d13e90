namespace CalnoVia.Utility;

/// <summary>
/// The state of a pager while it renders: page numbers start at 1, and a previous or next page
/// number of 0 means there is no such page.
/// </summary>
public interface IPager<T>
{
    int CurrentPage { get; }

    int FirstPage { get; }

    int LastPage { get; }

    int PreviousPage { get; }

    int NextPage { get; }

    int PageCount { get; }

    int ItemCount { get; }

    /// <summary>
    /// The item being rendered; at the start of a page, the page's first item.
    /// </summary>
    T Item { get; }
}

/// <summary>
/// Renders the pages and items that a pager hands it.
/// </summary>
public interface IPagedItemHandler<T>
{
    /// <summary>
    /// The most items on a page; 0 or less puts every item on one page.
    /// </summary>
    int ItemsPerPage { get; }

    /// <summary>
    /// With groups: a new group does not start on a page with fewer free places than this, so
    /// its heading is not left alone at the bottom of a page.
    /// </summary>
    int Reserve { get; }

    void CollectionStart(IPager<T> pager, IEnumerable<T> collection);

    void CollectionEnd(IPager<T> pager, IEnumerable<T> collection);

    /// <param name="firstItem">The index, from 0, of the page's first item in the collection.</param>
    /// <param name="lastItem">The index, from 0, of the page's last item in the collection.</param>
    void PageStart(IPager<T> pager, IEnumerable<T> collection, int pageNumber, int firstItem, int lastItem);

    void PageEnd(IPager<T> pager, IEnumerable<T> collection, int pageNumber, int firstItem, int lastItem);

    void RenderItem(IPager<T> pager, IEnumerable<T> collection, T item);
}

/// <summary>
/// An item that belongs to a group, such as a name under its surname.
/// </summary>
public interface IPagerByGroupsKey
{
    string GroupKey { get; }
}
