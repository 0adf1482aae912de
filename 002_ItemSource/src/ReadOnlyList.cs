/*
 * Provides an abstract read-only list whose element access comes from the index getter, which
 * derived types must override, together with Count from the base. Enumeration, membership tests
 * and the search overloads are built on that getter. Ranged searches take a sub-list from
 * GetRange, search it with a ListAlgorithms helper, and shift a found position back into
 * whole-list positions. The mutating members of the generic and non-generic list interfaces go to
 * one helper that throws NotSupportedException, and the non-generic interface reports the list as
 * fixed-size and read-only.
 */
using System;
using System.Collections.Generic;

/// <summary>読み取り専用ジェネリック コレクションの基本実装を提供します。</summary>
[Serializable]
internal abstract class ReadOnlyList<T0> : SequenceBase<T0>, IList<T0>, System.Collections.IList
{
    private void ThrowNotSupported()
    {
        // The message is built from a resource format string and the runtime type, so a derived
        // type is named in it rather than this base class.
        throw new NotSupportedException(string.Format(ResourceStrings.ivr, TypeNames.iwj(GetType())));
    }
    #region IList<T>
    /// <overloads>指定したインデックスにある要素を取得します。</overloads>
    /// <inheritdoc cref="IList{T}.this[int]" />
    public virtual T0 this[int index]
    {
        // Throws until a derived type overrides it; enumeration, Contains, the searches and the
        // non-generic indexer all read elements through this getter.
        get => throw new NotImplementedException(ResourceStrings.ivv);
        set => ThrowNotSupported();
    }
    #endregion

    #region IEnumerable
    /// <inheritdoc />
    public override IEnumerator<T0> GetEnumerator()
    {
        // Count is read once, so the loop runs to the length seen when enumeration started.
        var count = Count;
        for(int index = 0; index < count; ++ index)
        {
            // Each element comes from the virtual indexer, so the sequence is whatever the
            // override returns for positions 0 to count minus 1.
            yield return this[index];
        }
    }
    #endregion

    #region ICollection<T>
    /// <inheritdoc />
    public override bool Contains(T0 item) => ((IList<T0>)this).IndexOf(item) >= 0;

    /// <overloads>配列等に要素をコピーします。</overloads>
    /// <param name="array">対象の配列。</param>
    public virtual void CopyToArray(T0[] array)
    {
        // Copies the whole list into the array starting at array position 0.
        CopyTo(array, 0);
    }

    /// <inheritdoc />
    public override void CopyTo(T0[] array, int arrayIndex)
    {
        base.CopyTo(array, arrayIndex);
    }

    /// <overloads>配列等に要素をコピーします。</overloads>
    public virtual void CopyRangeTo(int index, T0[] array, int arrayIndex, int count) => GetRange(index, count).CopyTo(array, arrayIndex);
    #endregion

    #region IList<T0>
    /// <overloads>条件で要素の検索をします。</overloads>
    /// <inheritdoc cref="List{T}.Find(Predicate{T})" />
    public virtual T0 Find(Predicate<T0> match) => ListAlgorithms.fxj(this, match);
    public virtual bool TryFind(Predicate<T0> match, out T0 result) => ListAlgorithms.fxk(this, match, out result);

    /// <inheritdoc cref="List{T}.FindLast(Predicate{T})" />
    public virtual T0 FindLast(Predicate<T0> match) => ListAlgorithms.fxl(this, match);
    public virtual bool TryFindLast(Predicate<T0> match, out T0 result) => ListAlgorithms.fxm(this, match, out result);
    #endregion

    #region List<T0>
    /// <overloads>条件により、指定した <see cref="List{T}" /> 内で検索し、条件と一致した最初の要素の添え字を返します。</overloads>
    /// <inheritdoc cref="List{T}.FindIndex(Predicate{T})" />
    public virtual int FindIndex(Predicate<T0> match) => ListAlgorithms.fxo(this, match);
    /// <inheritdoc cref="List{T}.FindIndex(int, Predicate{T})" />
    public virtual int FindIndexFrom(int startIndex, Predicate<T0> match)
    {
        // The sub-list starts at startIndex, so a hit is relative to it: startIndex 3 with a hit
        // at sub-index 2 gives 5, and a negative result becomes -1.
        var found = ListAlgorithms.fxo(GetRange(startIndex, Count - startIndex), match);
        return found < 0 ? -1 : found + startIndex;
    }
    /// <inheritdoc cref="List{T}.FindIndex(int, int, Predicate{T})" />
    public virtual int FindIndexInRange(int startIndex, int count, Predicate<T0> match)
    {
        // Same shift as FindIndexFrom, but only count elements starting at startIndex are
        // searched.
        var found = ListAlgorithms.fxo(GetRange(startIndex, count), match);
        return found < 0 ? -1 : found + startIndex;
    }

    /// <overloads>条件により、指定した <see cref="List{T}" /> 内で検索し、条件と一致した最後の要素の添え字を返します。</overloads>
    /// <inheritdoc cref="List{T}.FindLastIndex(Predicate{T})" />
    public virtual int FindLastIndex(Predicate<T0> match) => ListAlgorithms.fxp(this, match);
    /// <inheritdoc cref="List{T}.FindLastIndex(int, Predicate{T})" />
    public virtual int FindLastIndexFrom(int startIndex, Predicate<T0> match) => ListAlgorithms.fxp(GetRange(0, startIndex + 1), match);
    /// <inheritdoc cref="List{T}.FindLastIndex(int, int, Predicate{T})" />
    public virtual int FindLastIndexInRange(int startIndex, int count, Predicate<T0> match)
    {
        // The window ends at startIndex and reaches back count elements; startIndex 9 with count 4
        // searches positions 6 to 9.
        var found = ListAlgorithms.fxp(GetRange(startIndex - count + 1, count), match);
        // The window start is added back, so a hit at sub-index 1 in that example returns 7, and a
        // negative result becomes -1.
        return found >= 0 ? found + startIndex - count + 1 : -1;
    }
    #endregion

    #region IList<T>
    /// <overloads>指定した <see cref="IList{T}" /> 内で検索し、最初に出現するインデックスを返します。</overloads>
    /// <param name="item">検索対象。</param>
    public virtual int IndexOf(T0 item) => ListAlgorithms.fxs(this, item, EqualityComparer<T0>.Default);
    /// <inheritdoc cref="List{T}.IndexOf(T, int)" />
    public virtual int IndexOfFrom(T0 item, int index)
    {
        // Searches from index to the end with the default equality comparer; a hit at sub-index 0
        // with index 4 returns 4.
        var found = ListAlgorithms.fxs(GetRange(index, Count - index), item, EqualityComparer<T0>.Default);
        return found >= 0 ? found + index : -1;
    }
    /// <inheritdoc cref="List{T}.IndexOf(T, int, int)" />
    public virtual int IndexOfInRange(T0 item, int index, int count)
    {
        // Only count elements from index are compared, then the hit is shifted by index as in
        // IndexOfFrom.
        var found = ListAlgorithms.fxs(GetRange(index, count), item, EqualityComparer<T0>.Default);
        return found >= 0 ? found + index : -1;
    }

    /// <overloads>指定した <see cref="IList{T}" /> 内で検索し、最後に出現するインデックスを返します。</overloads>
    /// <param name="item">検索対象。</param>
    public virtual int LastIndexOf(T0 item) => ListAlgorithms.fxu(this, item, EqualityComparer<T0>.Default);
    /// <inheritdoc cref="List{T}.LastIndexOf(T, int)" />
    public virtual int LastIndexOfFrom(T0 item, int index) => ListAlgorithms.fxu(GetRange(0, index + 1), item, EqualityComparer<T0>.Default);
    /// <inheritdoc cref="List{T}.LastIndexOf(T, int, int)" />
    public virtual int LastIndexOfInRange(T0 item, int index, int count)
    {
        // Backward window as in FindLastIndexInRange: index 5 with count 3 searches positions 3 to
        // 5, and a hit at sub-index 0 returns 3.
        var found = ListAlgorithms.fxu(GetRange(index - count + 1, count), item, EqualityComparer<T0>.Default);
        return found >= 0 ? found + index - count + 1 : -1;
    }

    /// <overloads>コレクションのシーケンスを返します。</overloads>
    public virtual IList<T0> GetRange(int index, int count) => ListAlgorithms.fwi((IList<T0>)this, index, count);

    /// <inheritdoc cref="IList{T}.Insert(int, T)" />
    void IList<T0>.Insert(int index, T0 item) => ThrowNotSupported();
    /// <inheritdoc cref="IList{T}.RemoveAt(int)" />
    void IList<T0>.RemoveAt(int index) => ThrowNotSupported();
    #endregion

    #region IList
    /// <inheritdoc />
    int System.Collections.IList.Add(object value)
    {
        // ThrowNotSupported always throws, so the return below is never reached; it only completes
        // the int-returning signature.
        ThrowNotSupported();
        return -1;
    }
    /// <inheritdoc />
    void System.Collections.IList.Clear() => ThrowNotSupported();
    /// <inheritdoc />
    bool System.Collections.IList.Contains(object value) => value is T0 || value == null ? Contains((T0)value) : false;
    /// <inheritdoc />
    int System.Collections.IList.IndexOf(object value) => value is T0 || value == null ? IndexOf((T0)value) : -1;
    /// <inheritdoc />
    void System.Collections.IList.Insert(int index, object value) => ThrowNotSupported();
    /// <inheritdoc />
    bool System.Collections.IList.IsFixedSize => true;
    /// <inheritdoc />
    bool System.Collections.IList.IsReadOnly => true;
    /// <inheritdoc />
    void System.Collections.IList.Remove(object value) => ThrowNotSupported();
    /// <inheritdoc />
    void System.Collections.IList.RemoveAt(int index) => ThrowNotSupported();

    /// <overloads>指定したインデックスにある要素を取得します。</overloads>
    /// <inheritdoc />
    object System.Collections.IList.this[int index]
    {
        // Forwards to the typed indexer, so non-generic reads also need the derived override.
        get => this[index];
        set => ThrowNotSupported();
    }
    #endregion
}
