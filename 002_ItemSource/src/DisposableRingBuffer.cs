/*
 * Keeps a fixed-size circular history of edit operations for undo and redo. Head is the next slot
 * to write. Non-null slots running backward from Head-1 can be undone, those from Head forward can
 * be redone, and a null slot ends each run. Mark holds the Head position of the unmodified state,
 * or -1 when that state can no longer be reached. Add clears the redo run, writes at Head and
 * empties the slot Head moves onto, so at most Capacity-1 entries survive.
 */
using System;
using System.Drawing.Drawing2D;

/// <summary>
/// 画像オブジェクト履歴へのアクセスを司る
/// </summary>
internal sealed class DisposableRingBuffer : IDisposable
{
	//バックアップバッファの長さ
	protected readonly int Capacity;
	//参照
	protected EditorHost Owner;
	//画像編集操作の情報の配列
	protected IRenderSink[] Slots;
	//次に記録する料域へのポインタ
	protected int Head;
	//変更していないときの終端ポインタ（-1なら、この配列から元に戻ることは出来ない）
	public int Mark;

	/// <summary>
	/// 配列を作成する
	/// </summary>
	/// <param name="application">参照</param>
	/// <param name="bufferLength">バックアップバッファの長さ</param>
	public DisposableRingBuffer(EditorHost application, int bufferLength)
	{
		this.Owner = application;

		//配列を作成し初期化する
		this.Capacity = bufferLength;
		this.Slots = new IRenderSink[this.Capacity];
		this.Head = 0;
		for (int i = 0; i < this.Capacity; ++i)
			this.Slots[i] = null;
		// Mark equals Head, so a new buffer counts as unmodified.
		this.Mark = 0;
	}

	/// <summary>
	/// 配列の長さを返す
	/// </summary>
	public int GetCapacity()
	{
		return this.Capacity;
	}

	/// <summary>
	/// 配列に残数があれば、trueを返す
	/// </summary>
	public bool HasItems()
	{
		// With Mark at -1 this is always true.
		return (this.Head != this.Mark);
	}

	/// <summary>
	/// 変更していないときの終端ポインタを設定する
	/// </summary>
	public void SetMark(bool value)
	{
		// true makes the saved state unreachable; false records the current position as
		// unmodified.
		if (value)
			Mark = -1;
		else
			Mark = Head;
	}

	/// <summary>
	/// 変更していないときから実質的な編集操作があるか調べる
	/// </summary>
	/// <returns>実質的な編集操作があれば、trueを返す</returns>
	public bool CanDequeue()
	{
		if (Head == Mark)
			return false;

		// The forward walk covers redo entries; reaching Mark means the saved state lies ahead,
		// and the answer is whether any entry on the way is not mergeable.
		int pos = Head;
		bool changed = false;
		while (pos != Mark && Slots[pos] != null)
		{
			if (!Slots[pos].GetMergeable())
				changed = true;
			pos = (pos + 1) % Capacity;
		}
		if (pos == Mark)
			return changed;

		// Otherwise the walk goes backward over undo entries, including slot Mark, since undoing
		// back to Mark undoes it; with Mark at -1 it stops at the null slot.
		pos = (Head > 0) ? (Head - 1) : (Capacity - 1);
		while (Slots[pos] != null)
		{
			if (!Slots[pos].GetMergeable())
				return true;
			else if (pos == Mark)
				return false;
			pos = (pos + Capacity - 1) % Capacity;
		}

		return false;
	}

	/// <summary>
	/// オブジェクト消去
	/// </summary>
	public void Clear()
	{
		//オブジェクトを消去する
		for (int i = 0; i < this.Capacity; ++i)
			if (this.Slots[i] != null)
			{
				this.Slots[i].Dispose();
				this.Slots[i] = null;
			}

		this.Head = 0;
		this.Mark = 0;

		return;
	}

	/// <summary>
	/// 操作の履歴　掃除機
	/// </summary>
	public void Compact()
	{
		//前からバキューム
		int i = this.Head;
		// i reads and j writes, so kept entries slide toward Head and mergeable ones are disposed.
		// Example: Head 0, slot 0 mergeable, slot 1 kept: slot 0 is disposed, the entry moves to
		// 0, slot 1 becomes null.
		int j = this.Head;
		int mark = this.Mark;
		while (this.Slots[i] != null)
		{
			//何の操作もしないオブジェクトは消す
			if (this.Slots[i].GetMergeable())
			{
				this.Slots[i].Dispose();
				this.Slots[i] = null;
			}
			else
			{
				//1のみ前や残骸に記録オブジェクトを移す
				if (i != j)
				{
					this.Slots[j] = this.Slots[i];
					this.Slots[i] = null;
				}
				//次の掃き出し開始点へ
				j = (j + 1) % this.Capacity;
			}
			i = (i + 1) % this.Capacity;
			if (i == this.Mark)
				mark = j;
		}

		//後からバキューム
		i = (this.Head > 0) ? (this.Head - 1) : (this.Capacity - 1);
		// The backward pass packs undo entries against Head-1; Mark maps to j+1, just after the
		// next write position.
		j = i;
		while (this.Slots[i] != null)
		{
			//何の操作もしないオブジェクトは消す
			if (this.Slots[i].GetMergeable())
			{
				this.Slots[i].Dispose();
				this.Slots[i] = null;
			}
			else
			{
				//1のみ前や残骸に記録オブジェクトを移す
				if (i != j)
				{
					this.Slots[j] = this.Slots[i];
					this.Slots[i] = null;
				}
				//次の掃き出し開始点へ
				j = (j + this.Capacity - 1) % this.Capacity;
			}
			if (i == this.Mark)
				mark = (j + 1) % this.Capacity;
			i = (i + this.Capacity - 1) % this.Capacity;
		}

		// If Mark was Head or -1, neither pass matches it and it keeps its value.
		this.Mark = mark;

		//作業完了
		return;
	}

	/// <summary>
	/// 記録を全て破棄する
	/// </summary>
	public void Dispose()
	{
		this.Clear();
	}

	/// <summary>
	/// 新規に編集操作を記録する
	/// </summary>
	/// <param name="operation">新たに記録する編集操作の情報</param>
	public void Push(IRenderSink operation)
	{
		// The entry is recorded first, then Release applies it, the same call Redo uses.
		this.Add(operation);
		operation.Release(this.Owner);
	}

	/// <summary>
	/// 編集操作の履歴へ新規に記録する
	/// </summary>
	/// <param name="operation">新たに記録する編集操作の情報</param>
	public void Add(IRenderSink operation)
	{
		//現在位置以降の編集操作を全て消去する
		DisposeAhead();
		//各メンバへの等号は遅い
		IRenderSink[] arr = this.Slots;
		int end = this.Head;
		int now = end;
		arr[now] = operation;
		end = now + 1;
		this.Head = end;
		if (this.Head == this.Capacity)
			this.Head = 0;
		// If the slot Head moved onto is filled, it is the oldest undo entry. ShouldKeep always
		// returns false, so that entry is disposed and the slot emptied to end the runs. Example,
		// capacity 4: after three adds Head is 3; a fourth writes slot 3, Head wraps to 0 and slot
		// 0 is dropped.
		if (this.Slots[this.Head] != null)
		{
			this.Mark = -1;
			if (!ShouldKeep(this.Slots[this.Head]))
				this.Slots[this.Head].Dispose();
			this.Slots[this.Head] = null;
		}
		this.Owner.UpdateView();

		//作業完了
		return;
	}

	/// <summary>
	/// 現在位置以降の編集操作の履歴を消去する
	/// </summary>
	public void DisposeAhead()
	{
		// Mark equal to i+1 means the saved state followed slot i, so erasing slot i makes it
		// unreachable.
		for (int i = this.Head; this.Slots[i] != null; i = (i + 1) % this.Capacity)
		{
			//変更していないときの終端を消すとき
			if (this.Mark == ((i + 1) % this.Capacity))
			{
				this.Mark = -1;
			}
			this.Slots[i].Dispose();
			this.Slots[i] = null;
		}
	}
	
	/// <summary>
	/// 押し出された編集操作を破棄せずに残すか判定する
	/// </summary>
	/// <returns>falseを返す</returns>
	protected bool ShouldKeep(IRenderSink operation)
	{
		return false;
	}

	/// <summary>
	/// 編集操作の履歴に対して一手戻れるか
	/// </summary>
	/// <returns>戻れれば、trueを返す</returns>
	public bool CanUndo()
	{
		// The slot before Head, wrapping from 0 to Capacity-1.
		int end = this.Head - 1;
		if (end < 0)
			end = this.Capacity - 1;

		return (this.Slots[end] != null);
	}

	/// <summary>
	/// 一手戻る
	/// </summary>
	public void Undo()
	{
		if (!this.CanUndo())
			return;

		this.Head--;
		if (this.Head < 0)
			this.Head = this.Capacity - 1;

		// Head moves back first, so the entry undone is the one just before the old Head.
		this.Slots[this.Head].Undo(Owner);
		this.Owner.UpdateView();

		return;
	}

	/// <summary>
	/// 編集操作の履歴に対してやり直せるか
	/// </summary>
	/// <returns>やり直せれば、trueを返す</returns>
	public bool CanRedo()
	{
		return (this.Slots[this.Head] != null);
	}

	/// <summary>
	/// 一手やり直す
	/// </summary>
	public void Redo()
	{
		if (!this.CanRedo())
			return;

		// The entry at Head is applied, then Head advances with wrap.
		this.Slots[this.Head].Release(this.Owner);
		this.Head = (this.Head + 1) % this.Capacity;
		this.Owner.UpdateView();

		return;
	}
}
