/// <summary>
/// 条件に合うアイテムをまとめて保持し、エディタへの反映と解除を行います。
/// </summary>
internal sealed class FilteredItemBatch : System.IDisposable, IRenderSink
{
	/// <summary>対象のアイテム列。</summary>
	private IShape[] items = null;
	/// <summary>自動位置調整を切り替えるかどうか。</summary>
	private bool autoLayout;
	/// <summary>アイテムを移動させる前の元の座標。</summary>
	private System.Drawing.PointF previousLocation;
	/// <summary>操作後に一覧の表示を更新するかどうか。</summary>
	private bool updateView;
    
	/// <summary>
	/// <see cref="FilteredItemBatch"/> クラスの新しいインスタンスを初期化します。
	/// </summary>
	/// <param name="itemList">アイテム列。</param>
	/// <param name="isColumnAligned">自動位置調整を切り替えます。</param>
	/// <param name="prevLocation">アイテムを移動させる前の元の座標。</param>
	/// <param name="doDispose">条件に合わないアイテムをすぐに破棄します。</param>
	/// <param name="doSaveLayout">操作後に一覧の表示を更新します。</param>
	public FilteredItemBatch( System.Collections.Generic.ICollection<IShape> itemList, bool isColumnAligned, System.Drawing.PointF prevLocation, bool doDispose, bool doSaveLayout )
	{
		this.items = new IShape[ itemList.Count ];
		int i = 0;
		foreach ( IShape item in itemList ) {
			// Only items passing ItemFilter2.Accepts are stored, packed from index 0; rejected items
			// are never kept.
			if ( ItemFilter2.Accepts( item ) ) {
				this.items[ i++ ] = item;
				if ( !doDispose ) {
					// Called on each kept item only when doDispose is false; its return value is
					// discarded here.
					item.AddRef();
				}
			} else if ( doDispose ) {
				// With doDispose set, rejected items get the same call that Dispose makes on
				// stored items; without it they are left untouched.
				item.Release();
			}
		}
		// Slots after the last kept item stay null. With 5 items and 3 passing, indices 3 and 4
		// stay null, and the loops below skip them.
		for ( ; i < this.items.Length; ++i ) {
			this.items[ i ] = null;
		}
        
		this.autoLayout = isColumnAligned;
		this.previousLocation = prevLocation;
		this.updateView = doSaveLayout;
	}
    
	/// <summary>
	/// このインスタンスによって使用されているすべてのリソースを解放します。
	/// </summary>
	public void Dispose()
	{
		// Nulling each slot and then the array makes a second Dispose a no-op, and later Undo and
		// Release do nothing.
		if ( this.items != null ) {
			for ( int i = 0; i < this.items.Length; ++i ) {
				if ( this.items[ i ] != null ) {
					this.items[ i ].Release();
					this.items[ i ] = null;
				}
			}
			this.items = null;
		}
	}

	/// <summary>
	/// この操作を適用できるかを表す値を取得します。
	/// </summary>
	public bool GetMergeable() { return true; }

	/// <summary>
	/// アイテムの操作をエディタに適用します。
	/// </summary>
	/// <param name="frame">対象のエディタ。</param>
	public void Undo( EditorHost frame )
	{
		if ( this.items != null ) {
			ShapeKind ccu = ( ShapeKind ) 0;
			foreach ( IShape item in this.items ) {
				if ( item != null ) {
					frame.jgp( item );
					// The flags returned by each item are OR-ed together to pick the list refresh
					// below.
					ccu |= item.GetKind();
				}
			}
			
			if ( this.autoLayout ) {
				frame.csg();
			}

			if ( frame.jgl() ) {
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, false );
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Hide, false );
			}
			if ( this.updateView ) {
				// Label and Group together take priority over Position or Size; with neither
				// match, SetFlipState is not called.
				if ( ( ccu & ( ShapeKind.Label | ShapeKind.Group ) ) == ( ShapeKind.Label | ShapeKind.Group ) ) {
					frame.cqn.SetFlipState( false );
				} else if ( ( ccu & ShapeKind.Position ) == ShapeKind.Position || ( ccu & ShapeKind.Size ) == ShapeKind.Size ) {
					frame.cqn.SetFlipState( true );
				}
			}
			// Length is the original collection count, not the kept count, so cru and the redraw
			// run even when every item was filtered out, and are skipped only for an empty input.
			if ( this.items.Length > 0 ) {
				frame.cru( EditorHost.ActionKind.Modify );
				// 描画
				frame.cqy.Refresh();
			}
		}
	}

	/// <summary>
	/// アイテムの操作をエディタから解除します。
	/// </summary>
	/// <param name="frame">対象のエディタ。</param>
	public void Release( EditorHost frame )
	{
		if ( this.items != null ) {
			ShapeKind ccu = ( ShapeKind ) 0;
			foreach ( IShape item in this.items ) {
				if ( item != null ) {
					// Items go through crt here and through jgp in Apply; flags are gathered the
					// same way.
					frame.crt( item, true );
					ccu |= item.GetKind();
				}
			}

			// previousLocation is used only here, and only when autoLayout was set.
			if ( this.autoLayout ) {
				frame.jgk( this.previousLocation );
				frame.cqm.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, true );
				frame.cqm.SetEnabledFor( SelectionEventArgs2.ItemInfo.Lock, true );
			} else if ( !frame.jgl() ) {
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, true );
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Hide, true );
			}
			
			if ( this.updateView ) {
				if ( ( ccu & ( ShapeKind.Label | ShapeKind.Group ) ) == ( ShapeKind.Label | ShapeKind.Group ) ) {
					frame.cqn.SetFlipState( false );
				} else if ( ( ccu & ShapeKind.Position ) == ShapeKind.Position || ( ccu & ShapeKind.Size ) == ShapeKind.Size ) {
					frame.cqn.SetFlipState( true );
				}
			}
			if ( this.items.Length > 0 ) {
				frame.cru( EditorHost.ActionKind.Modify );
				// 描画
				frame.cqy.Refresh();
			}
		}
	}

	/// <summary>
	/// 何も行いません。
	/// </summary>
	public void Reset() { }
}
