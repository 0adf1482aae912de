/*
 * An abstract, read-only dictionary that maps each key to a group of values. Subclasses supply
 * four things: key enumeration, per-key value enumeration through TryGetValues, the key count, and
 * entry membership. Keys, Values, Pairs, the indexer and the IDictionary views are all built on
 * those four. Each view is a small live object that holds only the owner, so every Count or
 * enumeration queries the owner again rather than working from a copy. Mutating IDictionary
 * members throw NotSupportedException, and value equality goes through a comparer that is created
 * on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
abstract partial class MultiValueDictionary<TKey, TValue>
	: CollectionBase<KeyValuePair<TKey, ICollection<TValue>>>, IDictionary<TKey, ICollection<TValue>>
{
	/// <summary>
	/// Set to the default comparer by ValuesEqual the first time it is needed. If two threads race,
	/// both assign the same default comparer.
	/// </summary>
	volatile IEqualityComparer<TValue> valueComparer;
	/// <summary>
	/// Counts keys, not values; TotalCount gives the number of values.
	/// </summary>
	public override abstract int Count { get; }
	/// <summary>
	/// Returns false when the key has no values. On true, callers here wrap the enumerator in using
	/// or foreach so it is disposed.
	/// </summary>
	protected abstract bool TryGetValues(TKey key, out IEnumerator<TValue> values);
	public abstract bool ContainsEntry(TKey key, TValue value);
	void ThrowNotSupported()
	{
		throw new System.NotSupportedException(string.Format(Strings.CannotModifyCollection, TypeNames.GetSimpleName(this.GetType())));
	}
	void IDictionary<TKey, ICollection<TValue>>.Add(TKey key, ICollection<TValue> values)
	{
		ThrowNotSupported();
	}
	bool IDictionary<TKey, ICollection<TValue>>.Remove(TKey key)
	{
		ThrowNotSupported();
		return false;
	}
	bool IDictionary<TKey, ICollection<TValue>>.TryGetValue(TKey key, out ICollection<TValue> values)
	{
		// Reports a key as found only if TryGetValues succeeds for it; otherwise the out value is
		// null.
		if (this.ContainsKey(key))
		{
			values = this[key];
			return true;
		}
		values = null;
		return false;
	}
	public bool ContainsKey(TKey key)
	{
		IEnumerator<TValue> values;
		return this.TryGetValues(key, out values);
	}
	/// <summary>
	/// True when every value of the pair is stored under its key. A pair holding a subset of the
	/// stored values therefore counts as contained, and so does a pair with an empty value
	/// collection, even for an absent key.
	/// </summary>
	public override bool Contains(KeyValuePair<TKey, ICollection<TValue>> item)
	{
		foreach (TValue value in item.Value)
		{
			if (!this.ContainsEntry(item.Key, value))
			{
				return false;
			}
		}
		return true;
	}
	protected bool ValuesEqual(TValue x, TValue y)
	{
		if (this.valueComparer == null)
		{
			this.valueComparer = EqualityComparer<TValue>.Default;
		}
		return this.valueComparer.Equals(x, y);
	}
	/// <summary>
	/// Walks the key's enumerator to its end, so the cost grows with that key's values. An absent
	/// key yields 0.
	/// </summary>
	protected int CountValues(TKey key)
	{
		int count = 0;
		IEnumerator<TValue> values;
		if (this.TryGetValues(key, out values))
		{
			using (values)
			{
				while (values.MoveNext())
					count++;
			}
		}
		return count;
	}
	/// <summary>
	/// Sums CountValues over all keys. For example, a→(1,2) and b→(3) give 3, while Count gives 2.
	/// </summary>
	protected int TotalCount()
	{
		int count = 0;
		foreach (TKey key in this.Keys)
		{
			count += this.CountValues(key);
		}
		return count;
	}
	public ICollection<TKey> Keys
	{
		get { return new KeyCollection(this); }
	}
	public ICollection<TValue> Values
	{
		get { return new ValueCollection(this); }
	}
	ICollection<ICollection<TValue>> IDictionary<TKey, ICollection<TValue>>.Values
	{
		get { return new ValueSetCollection(this); }
	}
	public ICollection<KeyValuePair<TKey, TValue>> Pairs()
	{
		return new PairCollection(this);
	}
	/// <summary>
	/// Returns a view even for an absent key, and that view enumerates as empty. The IDictionary
	/// indexer below throws KeyNotFoundException instead.
	/// </summary>
	public ICollection<TValue> this[TKey key]
	{
		get { return new KeyValueSet(this, key); }
	}
	ICollection<TValue> IDictionary<TKey, ICollection<TValue>>.this[TKey key]
	{
		get
		{
			if (this.ContainsKey(key))
			{
				return this[key];
			}
			throw new KeyNotFoundException(Strings.KeyNotFound);
		}
		set { ThrowNotSupported(); }
	}
	public override string ToString()
	{
		// Output is braces around the entries. Each entry is the key, a separator from the string
		// table, then the values in parentheses separated by commas. Null keys and values are
		// written with a placeholder from the string table.
		bool first = true;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append('{');
		foreach (KeyValuePair<TKey, ICollection<TValue>> entry in this)
		{
			if (!first)
				sb.Append(StringTable.DecodeString(1234063009));
			if (entry.Key == null)
				sb.Append(StringTable.DecodeString(1234063020));
			else
				sb.Append(entry.Key.ToString());
			sb.Append(StringTable.DecodeString(1234063032));
			sb.Append('(');
			bool first_value = true;
			foreach (TValue value in entry.Value)
			{
				if (!first_value)
					sb.Append(',');
				if (value == null)
					sb.Append(StringTable.DecodeString(1234063020));
				else
					sb.Append(value.ToString());
				first_value = false;
			}
			sb.Append(')');
			first = false;
		}
		sb.Append('}');
		return sb.ToString();
	}
	internal string ToTruncatedString()
	{
		bool first = true;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append('{');
		foreach (KeyValuePair<TKey, ICollection<TValue>> entry in this)
		{
			// The length is checked only before each entry, so one long entry can push the result
			// well past 250 characters before the marker is added and the loop stops.
			if (sb.Length >= 250)
			{
				sb.Append(StringTable.DecodeString(1234061720));
				break;
			}
			if (!first)
				sb.Append(StringTable.DecodeString(1234063009));
			if (entry.Key == null)
				sb.Append(StringTable.DecodeString(1234063020));
			else
				sb.Append(entry.Key.ToString());
			sb.Append(StringTable.DecodeString(1234063032));
			sb.Append('(');
			bool first_value = true;
			foreach (TValue value in entry.Value)
			{
				if (!first_value)
					sb.Append(',');
				if (value == null)
					sb.Append(StringTable.DecodeString(1234063020));
				else
					sb.Append(value.ToString());
				first_value = false;
			}
			sb.Append(')');
			first = false;
		}
		sb.Append('}');
		return sb.ToString();
	}
	/// <summary>
	/// Pairs each key with a live KeyValueSet, so reading the values later shows the owner's state
	/// at that moment.
	/// </summary>
	public override IEnumerator<KeyValuePair<TKey, ICollection<TValue>>> GetEnumerator()
	{
		foreach (TKey key in this.Keys)
		{
			yield return new KeyValuePair<TKey, ICollection<TValue>>(key, this[key]);
		}
	}
	[Serializable]
	sealed class ValueCollection : CollectionBase<TValue>
	{
		readonly MultiValueDictionary<TKey, TValue> owner;
		public ValueCollection(MultiValueDictionary<TKey, TValue> dictionary)
		{
			this.owner = dictionary;
		}
		public override int Count
		{
			// Counts every value under every key, not the number of keys.
			get { return this.owner.TotalCount(); }
		}
		public override IEnumerator<TValue> GetEnumerator()
		{
			foreach (TKey key in this.owner.Keys)
			{
				IEnumerator<TValue> values;
				if (this.owner.TryGetValues(key, out values))
				{
					using (values)
					{
						while (values.MoveNext())
							yield return values.Current;
					}
				}
			}
		}
		public override bool Contains(TValue value)
		{
			// Scans every value of every key, comparing each with the owner's comparer.
			foreach (TValue item in this)
			{
				if (this.owner.ValuesEqual(item, value))
				{
					return true;
				}
			}
			return false;
		}
	}
	[Serializable]
	sealed class ValueSetCollection : CollectionBase<ICollection<TValue>>
	{
		readonly MultiValueDictionary<TKey, TValue> owner;
		public ValueSetCollection(MultiValueDictionary<TKey, TValue> dictionary)
		{
			this.owner = dictionary;
		}
		public override int Count
		{
			get { return this.owner.Count; }
		}
		public override IEnumerator<ICollection<TValue>> GetEnumerator()
		{
			foreach (var key in this.owner.Keys)
			{
				yield return this.owner[key];
			}
		}
		public override bool Contains(ICollection<TValue> values)
		{
			if (values == null)
				return false;
			// Copies the candidate into an array so its length and items can be indexed.
			var reference = Algorithms.ToArray(values);
			foreach (ICollection<TValue> collection in this)
			{
				// A group with a different size cannot match, so it skips the costlier checks.
				if (collection.Count != reference.Length)
					continue;
				// Tries Algorithms.EqualCollections first. If that fails, the loop below does an
				// order-insensitive match.
				if (Algorithms.EqualCollections(collection, values, new BinaryPredicate<TValue>(this.owner.ValuesEqual)))
					return true;
				// Each reference slot can be claimed only once, so duplicate values must match in
				// number. For example, reference (x,x,y) against group (x,y,y) claims slots 0 and
				// 2 only, and slot 1 stays false.
				var found = new bool[reference.Length];
				foreach (TValue value in collection)
				{
					for (int i = 0; i < reference.Length; i++)
					{
						if (!found[i] && this.owner.ValuesEqual(value, reference[i]))
						{
							found[i] = true;
							break;
						}
					}
				}
				// Succeeds only when every slot was claimed; with equal sizes, that means the
				// group is a reordering of the candidate.
				if (System.Array.IndexOf(found, false) < 0)
					return true;
			}
			return false;
		}
	}
	[Serializable]
	sealed class KeyCollection : CollectionBase<TKey>
	{
		readonly MultiValueDictionary<TKey, TValue> owner;
		public KeyCollection(MultiValueDictionary<TKey, TValue> dictionary)
		{
			this.owner = dictionary;
		}
		public override int Count
		{
			get { return this.owner.Count; }
		}
		public override IEnumerator<TKey> GetEnumerator()
		{
			// EnumerateKeys comes from the subclass.
			return this.owner.EnumerateKeys();
		}
		public override bool Contains(TKey key)
		{
			return this.owner.ContainsKey(key);
		}
	}
	[Serializable]
	sealed class PairCollection : CollectionBase<KeyValuePair<TKey, TValue>>
	{
		readonly MultiValueDictionary<TKey, TValue> owner;
		public PairCollection(MultiValueDictionary<TKey, TValue> dictionary)
		{
			this.owner = dictionary;
		}
		public override int Count
		{
			get { return this.owner.TotalCount(); }
		}
		public override IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			foreach (TKey key in this.owner.Keys)
			{
				IEnumerator<TValue> values;
				if (this.owner.TryGetValues(key, out values))
				{
					TKey captured_key = key;
					using (values)
					{
						while (values.MoveNext())
							yield return new KeyValuePair<TKey, TValue>(captured_key, values.Current);
					}
				}
			}
		}
		public override bool Contains(KeyValuePair<TKey, TValue> item)
		{
			// Goes through the indexer's KeyValueSet, so this reduces to the owner's ContainsEntry
			// for that key.
			return this.owner[item.Key].Contains(item.Value);
		}
	}
	[Serializable]
	sealed class KeyValueSet : CollectionBase<TValue>
	{
		readonly MultiValueDictionary<TKey, TValue> owner;
		readonly TKey key;
		public KeyValueSet(MultiValueDictionary<TKey, TValue> dictionary, TKey key)
		{
			this.owner = dictionary;
			this.key = key;
		}
		public override int Count
		{
			// Recounted by full enumeration on each access.
			get { return this.owner.CountValues(this.key); }
		}
		IEnumerator<TValue> EmptyEnumerator()
		{
			yield break;
		}
		public override IEnumerator<TValue> GetEnumerator()
		{
			IEnumerator<TValue> values;
			// Hands out the subclass's enumerator itself, so whoever calls GetEnumerator must
			// dispose it.
			if (this.owner.TryGetValues(this.key, out values))
				return values;
			// An absent key gives an empty sequence rather than null.
			return EmptyEnumerator();
		}
		public override bool Contains(TValue value)
		{
			// Uses the subclass's ContainsEntry rather than ValuesEqual.
			return this.owner.ContainsEntry(this.key, value);
		}
	}
}
