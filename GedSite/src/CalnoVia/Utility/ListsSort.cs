namespace CalnoVia.Utility;

/// <summary>
/// Sorts lists of lists element by element.
/// </summary>
public static class ListsSort<T> where T : IComparable<T>
{
    /// <summary>
    /// Sorts the lists by their first elements, then their second, and so on; a list that is a
    /// prefix of another comes first. Lists that share leading elements end up next to each other.
    /// </summary>
    public static void Sort(List<List<T>> lists)
    {
        lists.Sort(Compare);
    }

    /// <summary>
    /// The number of leading elements the two lists have in common.
    /// </summary>
    public static int GetMatches(List<T> a, List<T> b)
    {
        int count = Math.Min(a.Count, b.Count);
        int i = 0;
        while (i < count && a[i].CompareTo(b[i]) == 0)
            i++;
        return i;
    }

    private static int Compare(List<T> a, List<T> b)
    {
        int count = Math.Min(a.Count, b.Count);
        for (int i = 0; i < count; i++)
        {
            int result = a[i].CompareTo(b[i]);
            if (result != 0)
                return result;
        }
        return a.Count.CompareTo(b.Count);
    }
}
