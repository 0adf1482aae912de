/*
 * Holds one toolbar page read from a Project.Page: its title, id, position and anchor, plus a list
 * of entries, each pairing a cloned Project.TextItem with the ToolStripItem that ToolItemRegistry
 * made for it. items and strip.Items are kept in the same order, so an index names the same entry
 * in both. AddItem, RemoveItem and SwapItems change both lists together, and they and RefreshItem
 * set isDirty. BuildStrip refills the strip from items, and Dispose disposes the handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// ツールバーのグループ
/// </summary>
sealed class ToolbarGroup : IDisposable
{
    /// <summary>
    /// 変更されたか
    /// </summary>
    public bool isDirty;

    /// <summary>
    /// 名前
    /// </summary>
    public string name;

    /// <summary>
    /// ID
    /// </summary>
    public Guid uniqueId;

    /// <summary>
    /// 位置
    /// </summary>
    public Point position;

    /// <summary>
    /// 配置
    /// </summary>
    public Project.ViewAnchor anchor;

    /// <summary>
    /// 項目群
    /// </summary>
    List<ToolbarGroupItem> items;

    /// <summary>
    /// 表示用のツールストリップ
    /// </summary>
    ToolStrip strip = new ToolStrip();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="host">mainForm</param>
    /// <param name="page">ページ情報</param>
    /// <param name="images">画像群</param>
    public ToolbarGroup(EditorHost host, Project.Page page, Dictionary<int, Project.PageImage> images)
    { Initialize(host, page, images); isDirty = false; }

    /// <summary>
    /// 破棄メソッド
    /// </summary>
    public void Dispose()
    {
        // Only entries whose item is an IContentHost have a handler to dispose; the lists are then
        // emptied.
        foreach (var i in items)
        { if (i.handler != null) { i.handler.Dispose(); } }
        items.Clear();
        strip.Items.Clear();
    }

    /// <summary>
    /// ページ情報から項目を作成する
    /// </summary>
    /// <param name="host">mainForm</param>
    /// <param name="page">ページ情報</param>
    /// <param name="images">画像群</param>
    void Initialize(EditorHost host, Project.Page page, Dictionary<int, Project.PageImage> images)
    {
        strip.Items.Clear();

        var m = page.Clone();

        name = m.Title;
        uniqueId = m.Id;
        position = m.Position;
        anchor = m.PageMode;

        // On the first call items is null and is created; otherwise the old handlers are disposed
        // and the list is reused.
        if (items != null)
        {
            foreach (var i in items)
            {
                if (i.handler != null)
                { i.handler.Dispose(); }
            }
            items.Clear();
        }
        else
        { items = new List<ToolbarGroupItem>(); }

        foreach (var i in m.Texts)
        {
            // Entries are only collected here; the strip is filled later by BuildStrip.
            var item = ToolItemRegistry.CreateHostedToolItem
                (i.Label, host, i.Extent, i.Caption, i.TextFont, i.GetImage(images));

            // Texts for which the registry returns null are skipped, so items can be shorter than
            // m.Texts.
            if (item != null) { items.Add(new ToolbarGroupItem(i, item)); }
        }
    }

    /// <summary>
    /// ツールストリップを組み立てる
    /// </summary>
    public ToolStrip BuildStrip()
    {
        // Cleared first so repeated calls do not add items twice.
        strip.Items.Clear();
        for (var i = 0; i < items.Count; i++)
        { strip.Items.Add(items[i].item); }
        // Mono widens a strip joined empty to a side panel by its padding on every layout, without end.
        if (Type.GetType("Mono.Runtime") != null) { strip.Padding = new Padding(0); }

        return strip;
    }

    /// <summary>
    /// 項目を追加する
    /// </summary>
    public ToolbarGroupItem AddItem(EditorHost host, Dictionary<int, Project.PageImage> images, Project.TextItem source)
    {
        ToolStripItem item = ToolItemRegistry.CreateHostedToolItem
            (source.Label, host, source.Extent, source.Caption, source.TextFont, source.GetImage(images));

        // A null from the registry adds nothing and returns null, leaving isDirty unchanged.
        if (item == null) { return null; }

        ToolbarGroupItem entry = new ToolbarGroupItem(source, item);
        // Appended to both lists at once to keep their indexes aligned.
        items.Add(entry);
        strip.Items.Add(entry.item);
        isDirty = true;

        return entry;
    }

    /// <summary>
    /// 項目の表示を更新する
    /// </summary>
    public bool RefreshItem(int index, EditorHost host, Dictionary<int, Project.PageImage> images)
    {
        // The index must be valid in both lists; otherwise nothing changes and false is returned.
        if (0 <= index && index < items.Count
            && index < strip.Items.Count)
        {
            var entry = items[index];
            if (entry.handler != null)
            {
                // Only hosted items can be redrawn from the stored source, yet isDirty is set
                // either way.
                entry.handler.UpdateContent(
                    entry.source.Caption, entry.source.TextFont
                    , entry.source.GetImage(images), entry.source.Extent);
            }
            isDirty = true;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 項目を削除する
    /// </summary>
    public bool RemoveItem(int index)
    {
        if (0 <= index && index < items.Count
            && index < strip.Items.Count)
        {
            var entry = items[index];
            // Removed from both lists at the same index to keep them aligned, and the handler is
            // disposed afterwards.
            items.RemoveAt(index);
            strip.Items.RemoveAt(index);
            if (entry.handler != null)
            { entry.handler.Dispose(); }
            isDirty = true;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 項目を入れ替える
    /// </summary>
    public void SwapItems(int first, int second)
    {
        // Invalid indexes are ignored without any change.
        if (0 <= first && first < items.Count
            && 0 <= second && second < items.Count
            && 0 <= first && first < strip.Items.Count
            && 0 <= second && second < strip.Items.Count)
        {
            // The indexes are ordered so first is always the lower one.
            if (first > second)
            {
                var dummy = first;
                first = second;
                second = dummy;
            }
            if (first == second) { return; } // 同じ
            var entry = items[first];
            items[first] = items[second];
            items[second] = entry;

            // For items A, B, C, D and indexes 1 and 3, D moves to 1 giving A, D, B, C, then B
            // moves from 2 to 3 giving A, D, C, B.
            var ml = strip.Items[second];
            strip.Items.RemoveAt(second);
            strip.Items.Insert(first, ml);
            var mf = strip.Items[first + 1];
            strip.Items.RemoveAt(first + 1);
            strip.Items.Insert(second, mf);
            isDirty = true;
        }
    }

    /// <summary>
    /// 項目群
    /// </summary>
    public List<ToolbarGroupItem> GetEntries() { return items; }

    public override string ToString() { return name; }

    /// <summary>
    /// ツールバーの項目
    /// </summary>
    public sealed class ToolbarGroupItem
    {
        /// <summary>
        /// 元の情報
        /// </summary>
        public Project.TextItem source;

        /// <summary>
        /// コントロール本体
        /// </summary>
        public IContentHost handler;

        /// <summary>
        /// ツールストリップの項目
        /// </summary>
        public ToolStripItem item;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="source">元の情報</param>
        /// <param name="item">ツールストリップの項目</param>
        public ToolbarGroupItem(Project.TextItem source, ToolStripItem item)
        {
            // Each entry keeps its own clone of the source text item.
            this.source = source.Clone();
            // handler is null when the item is not an IContentHost.
            handler = item as IContentHost;
            this.item = item;
        }

        public override string ToString()
        {
            // Hosted items report their caption; others fall back to the registry's item name.
            if (handler != null) { return handler.GetCaption(); }
            return ToolItemRegistry.GetItemName(item);
        }
    }
}
