using System.Collections.Concurrent;
using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// A small thread-safe cache of StringBuilders for short-lived text work.
/// </summary>
public static class StringBuilderPool
{
    private const int kMaxPooled = 16;
    private const int kMaxCapacity = 64 * 1024;

    private static readonly ConcurrentBag<StringBuilder> _pool = new();

    /// <summary>
    /// Gets an empty builder, from the cache when one is there.
    /// </summary>
    public static StringBuilder Get()
    {
        return _pool.TryTake(out var sb) ? sb : new StringBuilder();
    }

    /// <summary>
    /// Clears the builder and keeps it for the next Get; very large builders and those beyond the
    /// cache size are let go.
    /// </summary>
    public static void Return(StringBuilder sb)
    {
        if (sb is null || sb.Capacity > kMaxCapacity || _pool.Count >= kMaxPooled)
            return;
        sb.Clear();
        _pool.Add(sb);
    }
}
