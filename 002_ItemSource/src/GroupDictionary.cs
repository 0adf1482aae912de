using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary kept in key order, by a given comparison or the keys' own order.
/// </summary>
internal sealed class GroupDictionary<K, V> : SortedDictionary<K, V>
{
	public GroupDictionary()
	{
	}

	public GroupDictionary(Comparison<K> comparison) : base(Comparer<K>.Create(comparison))
	{
	}

	public void Add(KeyValuePair<K, V> pair)
	{
		Add(pair.Key, pair.Value);
	}

	/// <summary>
	/// Finds the stored key and value for a key that compares equal to key.
	/// </summary>
	public bool __n35973eb032916a7f663dcf3d(K key, out KeyValuePair<K, V> pair)
	{
		V value;
		if (TryGetValue(key, out value))
		{
			foreach (K stored in Keys)
			{
				if (Comparer.Compare(stored, key) == 0)
				{
					pair = new KeyValuePair<K, V>(stored, value);
					return true;
				}
			}
		}
		pair = default(KeyValuePair<K, V>);
		return false;
	}
}
