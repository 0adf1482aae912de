using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list kept sorted by a comparer (by default the items' own order), holding no two equal items.
/// Lookups go by the comparer, not by reference.
/// </summary>
internal sealed class ItemList<T> : IEnumerable<T>
{
	private readonly List<T> items = new List<T>();

	private readonly IComparer<T> comparer;

	public ItemList()
	{
		comparer = Comparer<T>.Default;
	}

	public ItemList(IComparer<T> comparer)
	{
		this.comparer = comparer;
	}

	public int Count
	{
		get { return items.Count; }
	}

	public T this[int index]
	{
		get { return items[index]; }
	}

	public T ies(int index)
	{
		return items[index];
	}

	/// <summary>
	/// Index of an item equal to item, or -1.
	/// </summary>
	public int iet(T item)
	{
		int index = items.BinarySearch(item, comparer);
		return index < 0 ? -1 : index;
	}

	public bool Contains(T item)
	{
		return iet(item) >= 0;
	}

	public bool ier(T item, out T found)
	{
		int index = iet(item);
		found = index < 0 ? default(T) : items[index];
		return index >= 0;
	}

	/// <summary>
	/// Puts item in its sorted place, unless an equal one is already there.
	/// </summary>
	public void ieu(T item)
	{
		if (Contains(item))
		{
			return;
		}
		int low = 0;
		int high = items.Count;
		while (low < high)
		{
			int middle = (low + high) / 2;
			if (comparer.Compare(items[middle], item) <= 0)
			{
				low = middle + 1;
			}
			else
			{
				high = middle;
			}
		}
		items.Insert(low, item);
	}

	/// <summary>
	/// Inserts item unless an equal one is already there.
	/// </summary>
	public bool AddUnique(T item)
	{
		if (Contains(item))
		{
			return false;
		}
		ieu(item);
		return true;
	}

	public bool Remove(T item)
	{
		int index = iet(item);
		if (index < 0)
		{
			return false;
		}
		items.RemoveAt(index);
		return true;
	}

	public void RemoveAt(int index)
	{
		items.RemoveAt(index);
	}

	/// <summary>
	/// The first item in sort order.
	/// </summary>
	public T Peek()
	{
		return items[0];
	}

	public T Pop()
	{
		T item = items[0];
		items.RemoveAt(0);
		return item;
	}

	public void Clear()
	{
		items.Clear();
	}

	public T[] ToArray()
	{
		return items.ToArray();
	}

	public IEnumerator<T> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return items.GetEnumerator();
	}
}
