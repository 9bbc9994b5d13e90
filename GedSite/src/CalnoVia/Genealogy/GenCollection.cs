using System.Collections;

namespace CalnoVia.Genealogy;

/// <summary>
/// An object of the database that is known by its ID.
/// </summary>
public interface IGenItem
{
	int ID { get; }
}

/// <summary>
/// Items of the database keyed by ID, enumerated in ID order.
/// </summary>
public sealed class GenCollection<T> : IEnumerable<T> where T : class, IGenItem
{
	private T?[] _items = new T?[16];
	private int _count;

	/// <summary>
	/// The item with this ID; throws <see cref="KeyNotFoundException"/> when there is none.
	/// </summary>
	public T this[int id] => GetItemOrNull(id) ?? throw new KeyNotFoundException($"No {typeof(T).Name} with ID {id}");

	/// <summary>
	/// The highest ID in the collection (0 when empty), so that an array of HighestID + 1 holds every ID.
	/// </summary>
	public int HighestID { get; private set; }

	public int Count => _count;

	public void Add(T item)
	{
		int id = item.ID;
		if (id < 0)
			throw new ArgumentOutOfRangeException(nameof(item), $"{typeof(T).Name} ID {id} is negative");
		if (id >= _items.Length)
			Array.Resize(ref _items, Math.Max(id + 1, _items.Length * 2));
		if (_items[id] == null)
			_count++;
		_items[id] = item;
		if (id > HighestID)
			HighestID = id;
	}

	public bool Contains(int id) => GetItemOrNull(id) != null;

	public bool TryGetItem(int id, out T item)
	{
		item = GetItemOrNull(id)!;
		return item != null;
	}

	public T? GetItemOrNull(int id) => id >= 0 && id < _items.Length ? _items[id] : null;

	public void Clear()
	{
		_items = new T?[16];
		_count = 0;
		HighestID = 0;
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i <= HighestID && i < _items.Length; i++)
		{
			T? item = _items[i];
			if (item != null)
				yield return item;
		}
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
