/// <summary>
/// アイテムをまとめて保持し、エディタへの反映と解除を行います。
/// </summary>
internal sealed class ItemBatch : System.IDisposable, IRenderSink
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
	/// <see cref="ItemBatch"/> クラスの新しいインスタンスを初期化します。
	/// </summary>
	/// <param name="itemList">アイテム列。</param>
	/// <param name="isColumnAligned">自動位置調整を切り替えます。</param>
	/// <param name="prevLocation">アイテムを移動させる前の元の座標。</param>
	/// <param name="doDispose">アイテムの所有権をこのインスタンスに移します。</param>
	/// <param name="doSaveLayout">操作後に一覧の表示を更新します。</param>
	public ItemBatch( System.Collections.Generic.ICollection<IShape> itemList, bool isColumnAligned, System.Drawing.PointF prevLocation, bool doDispose, bool doSaveLayout )
	{
		this.items = new IShape[ itemList.Count ];
		int i = 0;
		foreach ( IShape item in itemList ) {
			// Every item is stored in enumeration order and none is dropped; Count sizes the
			// array, and any slot the enumeration leaves unfilled stays null.
			this.items[ i++ ] = item;
			if ( !doDispose ) {
				// Called on each item only when doDispose is false; its return value is discarded
				// here.
				item.AddRef();
			}
		}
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
		// Clearing the slots and then the array makes a second Dispose a no-op, and later Undo
		// and Release do nothing.
		if ( this.items != null ) {
			for ( int i = 0; i < this.items.Length; ++i ) {
				if ( this.items[ i ] != null ) {
					// Every remaining item gets this call, whatever doDispose was at construction.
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
		ShapeKind ccu = ( ShapeKind ) 0;
		if ( this.items != null ) {
			foreach ( IShape item in this.items ) {
				if ( item != null ) {
					// Apply uses crt and Release uses jgp here, the opposite pairing from
					// FilteredItemBatch.
					frame.crt( item, true );
					ccu |= item.GetKind();
				}
			}

			if ( this.autoLayout ) {
				// previousLocation is used only when autoLayout is set.
				frame.jgk( this.previousLocation );
				frame.cqm.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, true );
				frame.cqm.SetEnabledFor( SelectionEventArgs2.ItemInfo.Lock, true );
			} else if ( !frame.jgl() ) {
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, true );
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Hide, true );
			}

			if ( this.updateView ) {
				// Label with Group wins over Position or Size; with neither match,
				// SetFlipState is not called.
				if ( ( ccu & ( ShapeKind.Label | ShapeKind.Group ) ) == ( ShapeKind.Label | ShapeKind.Group ) ) {
					frame.cqn.SetFlipState( false );
				} else if ( ( ccu & ShapeKind.Position ) == ShapeKind.Position || ( ccu & ShapeKind.Size ) == ShapeKind.Size ) {
					frame.cqn.SetFlipState( true );
				}
			}
			// This tests the original count, so only an empty input skips cru and the redraw.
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
					frame.jgp( item );
					ccu |= item.GetKind();
				}
			}

			// Unlike FilteredItemBatch.Apply, csg here also requires jgl() to be true.
			if ( this.autoLayout && frame.jgl() ) {
				frame.csg();
			}

			if ( frame.jgl() ) {
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Move, false );
				frame.cqn.SetEnabledFor( SelectionEventArgs2.ItemInfo.Hide, false );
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
