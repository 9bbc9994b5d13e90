namespace CalnoVia.Utility;

/// <summary>
/// Counts occurrences of string keys.
/// </summary>
public class Counters
{
    private readonly Dictionary<string, int> _counts;

    public Counters(IEqualityComparer<string> comparer)
    {
        _counts = new Dictionary<string, int>(comparer);
    }

    /// <summary>
    /// Orders entries by key, ordinally.
    /// </summary>
    public static Comparison<KeyValuePair<string, int>> KeyCompareAscending { get; } =
        (a, b) => string.CompareOrdinal(a.Key, b.Key);

    /// <summary>
    /// Adds one to the key's count.
    /// </summary>
    public void Inc(string key)
    {
        _counts.TryGetValue(key, out int count);
        _counts[key] = count + 1;
    }

    /// <summary>
    /// The keys and their counts.
    /// </summary>
    public List<KeyValuePair<string, int>> ToList()
    {
        return _counts.ToList();
    }
}
