using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Items in the order they were last registered, oldest first. Enumeration walks a copy, so an
/// item may remove itself while the list is walked.
/// </summary>
internal sealed class TrackedList<T> : IEnumerable<T> where T : class
{
	private readonly List<T> items = new List<T>();

	/// <summary>
	/// Adds item, or moves it to the newest end if it is already there.
	/// </summary>
	public void Register(T item)
	{
		items.Remove(item);
		items.Add(item);
	}

	public bool Remove(T item)
	{
		return items.Remove(item);
	}

	public int Count
	{
		get { return items.Count; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		return ((IEnumerable<T>)items.ToArray()).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
