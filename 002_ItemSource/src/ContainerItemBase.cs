/*
 * An abstract selectable item that keeps a name, an image index, a selected flag and an enabled
 * flag, and raises Disposed, SelectionChanged and EnabledChanged events through lock-free handler
 * lists. Selection starts in TryActivate, which ITransaction.Commit also uses, and goes into
 * SetSelected. SetSelected records the flag, notifies listeners, clears every other child that the
 * injected IChildProvider returns, and then hands the new state to the subclass through
 * ApplySelection. Siblings are cleared through jpu, so a cleared sibling raises its event but its
 * ApplySelection does not run. Dispose only raises the Disposed event.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

/// <summary>
/// 図形レイヤ
/// </summary>
abstract partial class ContainerItemBase : ITransaction, IDisposable
{
    /// <summary>
    /// レイヤ
    /// </summary>
    readonly IChildProvider childProvider;

    #region イベント
    /// <summary>
    /// 解放時
    /// </summary>
    private System.EventHandler<System.EventArgs> disposedHandler;
    /// <summary>
    /// 解放時処理
    /// </summary>
    protected virtual void OnDisposed(System.EventArgs a) { try { ControlHelper.hco(this.disposedHandler, this, a); } catch (System.Exception) { } }
    #endregion

    /// <summary>
    /// カレント状態の適用
    /// </summary>
    protected abstract void ApplySelection(bool a);

    /// <summary>
    /// コントロール
    /// </summary>
    internal EditorHost Host;

    /// <summary>
    /// 名前
    /// </summary>
    string name;
    /// <summary>
    /// イメージ
    /// </summary>
    int imageIndex;
    /// <summary>
    /// カレント
    /// </summary>
    bool selected;

    /// <summary>
    /// チェックインプロセス中
    /// </summary>
    bool inSelection = false;

    /// <summary>
    /// ターゲット変更時
    /// </summary>
    private System.EventHandler<System.EventArgs> selectionChangedHandler;
    /// <summary>
    /// ターゲット変更時
    /// </summary>
    protected virtual void OnSelectionChanged(System.EventArgs a) { try { ControlHelper.hco(this.selectionChangedHandler, this, a); } catch (System.Exception) { } }

    /// <summary>
    /// 可視状態
    /// </summary>
    bool enabled;

    /// <summary>
    /// 可視状態が変更された
    /// </summary>
    private System.EventHandler<System.EventArgs> enabledChangedHandler;
    /// <summary>
    /// 可視状態変更時
    /// </summary>
    protected virtual void OnEnabledChanged(System.EventArgs a) { try { ControlHelper.hco(this.enabledChangedHandler, this, a); } catch (System.Exception) { } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ContainerItemBase(EditorHost host, string itemName, int index, IChildProvider provider) :
        base()
    {
        // Enabled starts true so a new item can be activated at once, while selected starts false.
        Host = host;
        name = itemName;
        this.imageIndex = index;
        // The provider is kept for the life of the item and queried on each selection, so the
        // child list is read fresh every time.
        childProvider = provider;
        this.enabled = true;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public virtual void Dispose() { this.OnDisposed(new System.EventArgs()); }

    #region 解放時
    /// <summary>
    /// 解放時
    /// </summary>
    public void AddDisposed(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.disposedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

    /// <summary>
    /// 解放時
    /// </summary>
    public void RemoveDisposed(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.disposedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }
    #endregion

    /// <summary>
    /// 名前を返す
    /// </summary>
    internal string GetName() { return this.name; }

    /// <summary>
    /// 名前
    /// </summary>
    public override string ToString() { return this.name; }

    /// <summary>
    /// イメージインデックス
    /// </summary>
    internal int GetIndex() { return this.imageIndex; }
    /// <summary>
    /// Reads the image list from the host's cql object on every call, so Host must be set before
    /// this is used.
    /// </summary>
    internal ImageList GetImageList() { return this.Host.cql.duw; }

    #region ターゲット状態
    /// <summary>
    /// カレント
    /// </summary>
    internal bool IsItemSelected() { return this.selected; }

    /// <summary>
    /// カレント設定
    /// </summary>
    internal void SetSelected(bool a)
    {
        // チェックインプロセス中なら抜ける
        if (this.inSelection) { return; }

        // The inSelection guard makes a nested SetSelected on this same item, such as one made
        // from a SelectionChanged handler, return without effect; finally clears it even if the
        // child enumeration or ApplySelection throws.
        try
        {
            // チェックインプロセス中
            this.inSelection = true;

            this.selected = a;
            // Listeners see the new value before siblings are cleared and before ApplySelection
            // runs.
            this.OnSelectionChanged(new System.EventArgs());

            // Only a selection clears siblings; passing false touches no other item.
            if (this.selected)
            {
                // Items are compared by reference, so this item is skipped even when the provider
                // lists it among its own children.
                foreach (ContainerItemBase item in this.childProvider.GetChildren()) { if (item != this) { item.jpu(); } }
            }
            // Runs for both true and false, so the subclass is also told when the item is
            // deselected.
            this.ApplySelection(this.selected);
        }
        finally
        {
            // チェックインプロセス中
            this.inSelection = false;
        }
    }

    /// <summary>
    /// ターゲットが変更された
    /// </summary>
    public void AddSelectionChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.selectionChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.selectionChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

    /// <summary>
    /// ターゲットが変更された
    /// </summary>
    public void RemoveSelectionChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.selectionChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.selectionChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

    /// <summary>
    /// 可視状態
    /// </summary>
    internal bool IsEnabled() { return this.enabled; }

    /// <summary>
    /// 可視設定
    /// </summary>
    internal void SetEnabled(bool a)
    {
        // The event is raised even when the value does not change.
        this.enabled = a;
        this.OnEnabledChanged(new System.EventArgs());
    }

    /// <summary>
    /// 可視状態が変更された
    /// </summary>
    public void AddEnabledChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.enabledChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.enabledChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

    /// <summary>
    /// 可視状態が変更された
    /// </summary>
    public void RemoveEnabledChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.enabledChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.enabledChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }
    #endregion

    #region アクティブに切り替える
    /// <summary>
    /// アクティブに切り替える
    /// </summary>
    /// <returns>切り替え成功</returns>
    public bool TryActivate()
    {
        // Example: an enabled, unselected item is selected and true is returned; a second call
        // deselects it and also returns true; a disabled item is left unchanged and false is
        // returned.
        if (this.enabled)
        {
            this.SetSelected(!this.IsItemSelected()); // トグル
            return true;
        }
        return false;
    }

    /// <summary>
    /// Committing the transaction does the same toggle as TryActivate and returns its success flag.
    /// </summary>
    bool ITransaction.Commit() { return this.TryActivate(); }
    #endregion

    /// <summary>
    /// 兄弟のカレント設定時にカレントを外す（ApplySelection は呼ばない）
    /// </summary>
    internal void jpu()
    {
        // Writes the field directly and skips both the inSelection guard and ApplySelection, so a
        // cleared sibling's subclass state stays as it was while its listeners still hear of the
        // change.
        this.selected = false;
        this.OnSelectionChanged(new System.EventArgs());
    }
}
