/*
 * An abstract selectable item of the host whose selection is exclusive across the host's cok
 * collection. SetSelected records the flag, notifies listeners, deselects every other item in cok,
 * calls AccessCheck.hii and then the subclass Apply. TryActivate, which Commit also uses, can only
 * select an item and never deselects one. DisposeSelected re-applies the item in cok that is
 * selected. ValidateCount and TryCountItems count up to 30 items of the host's item sequence when
 * AccessCheck.jqv returns true, and Dispose only raises the Disposed event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// レイヤ
/// </summary>
abstract class ItemBase : ITransaction, IDisposable
{
    /// <summary>
    /// 解放時
    /// </summary>
    private System.EventHandler<System.EventArgs> disposedHandler;
    /// <summary>
    /// 適用処理
    /// </summary>
    protected abstract void Apply();
    /// <summary>
    /// 解放時イベント発行
    /// </summary>
    protected virtual void OnDisposed(System.EventArgs a) { try { ControlHelper.hco(this.disposedHandler, this, a); } catch (System.Exception) { } }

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
    /// ターゲット変更時イベント発行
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
    /// 可視状態変更時イベント発行
    /// </summary>
    protected virtual void OnEnabledChanged(System.EventArgs a) { try { ControlHelper.hco(this.enabledChangedHandler, this, a); } catch (System.Exception) { } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ItemBase(EditorHost host, string itemName, int index = -1) :
        base()
    {
        // The image index is -1 when the caller omits it, and enabled starts true.
        Host = host;
        name = itemName;
        imageIndex = index;
        enabled = true;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void Dispose() { this.OnDisposed(new System.EventArgs()); }

    /// <summary>
    /// 解放時
    /// </summary>
    public void AddDisposed(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.disposedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

    /// <summary>
    /// 解放時
    /// </summary>
    public void RemoveDisposed(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.disposedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }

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
    /// Reads the host's cql.duw list on each call, so Host must be set first.
    /// </summary>
    internal System.Windows.Forms.ImageList GetImageList() { return this.Host.cql.duw; }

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

        // The guard turns a nested SetSelected on this item into a no-op and is cleared in finally
        // even if Apply or a sibling's SetSelected throws.
        try
        {
            // チェックインプロセス中
            this.inSelection = true;

            this.selected = a;
            // Raised for both true and false, before any other item is touched.
            this.OnSelectionChanged(new System.EventArgs());

            // Deselection never takes this branch, so Apply runs only when an item becomes
            // selected.
            if (this.selected)
            {
                // Each other item goes through its own SetSelected(false) and raises its own
                // event; false skips this branch in those items, so the calls go no deeper. Items
                // are compared by reference.
                foreach (ItemBase item in this.Host.cok) { if (item != this) { item.SetSelected(false); } }
                AccessCheck.hii();
                this.Apply();
            }
        }
        finally
        {
            // チェックインプロセス中
            this.inSelection = false;
        }
    }

    /// <summary>
    /// カレントレイヤを適用
    /// </summary>
    internal static void DisposeSelected(EditorHost a)
    {
        // Walks cok in order and applies only the first selected item it finds; if no item is
        // selected, nothing happens.
        foreach (var item in a.cok)
        {
            if (item.selected)
            {
                item.Apply();
                return;
            }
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
        this.enabled = a;
        // The event fires even when the value does not change.
        this.OnEnabledChanged(new System.EventArgs());
    }

    /// <summary>
    /// Each add or remove reads the handler, builds the combined delegate and swaps it in with
    /// CompareExchange; if another thread changed the field in between, the loop retries with the
    /// newer value, so no subscription is lost.
    /// </summary>
    public void AddEnabledChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.enabledChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.enabledChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }
    public void RemoveEnabledChanged(System.EventHandler<System.EventArgs> a) { for (System.EventHandler<System.EventArgs> current = this.enabledChangedHandler; ;) { System.EventHandler<System.EventArgs> expected = current; System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(expected, a); current = System.Threading.Interlocked.CompareExchange(ref this.enabledChangedHandler, combined, expected); if ((object)current == (object)expected) { break; } } }


    /// <summary>
    /// アクティブに切り替える
    /// </summary>
    /// <returns>切り替え成功</returns>
    public bool TryActivate()
    {
        // Returns true only when an enabled, unselected item becomes selected; an item that is
        // already selected or is disabled gives false and is left unchanged, so a repeated call
        // never deselects.
        if (this.enabled)
        {
            if (!this.IsItemSelected())
            {
                this.SetSelected(true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Commit reports the same result as TryActivate.
    /// </summary>
    bool ITransaction.Commit() { return this.TryActivate(); }

    /// <summary>
    /// 編集可能か
    /// </summary>
    protected bool ValidateCount()
    {
        // When jqv returns false, no counting happens and the result is true.
        if (AccessCheck.jqv())
        {
            int a = 0;
            foreach (IShape shape in this.Host.GetItemSequence().GetItems(default(ItemFilter)))
            {
                // The counter is incremented before the check, so the check fails on the 31st
                // item: 30 items pass, while 31 show the message once and return false, and
                // counting stops there.
                if (++a > 30)
                {
                    // The limit 30 is passed as the format argument for the looked-up message
                    // text.
                    string message = String.Format(StringResourceLoader.LookupString(-622444931), 30);
                    MessageBox.Show(message, StringResourceLoader.LookupString(-622444922), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 編集可能か
    /// </summary>
    protected bool TryCountItems(out int count)
    {
        // Assigned first so count is set on every path; it stays 0 when jqv returns false.
        count = 0;

        if (AccessCheck.jqv())
        {
            foreach (IShape shape in this.Host.GetItemSequence().GetItems(default(ItemFilter)))
            {
                // Counting stops once it passes 30, so count ends as the item total capped at 31:
                // 12 items give 12 and 50 give 31.
                if (++count > 30) { break; }
            }

            // Whenever jqv returns true, the result is false whatever the count; only the path
            // where jqv is false returns true.
            return false;   // 編集不可
        }

        return true;    // 編集可
    }
}
