/*
 * Shows a pop-up of recently used files at the cursor. Each run refills the menu from the
 * project's Slots, reusing the prebuilt items in owner.cmu and stopping at the first empty slot.
 * It then shifts the cursor so the menu fits on the primary screen before showing it.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 最近使ったファイルのメニュー
/// </summary>
sealed class RecentFilesMenu : ListEntry
{
    //最近使ったもの履歴のメニュー
    ContextMenuStrip cms最近使ったもの;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="host">メインウィンドウ</param>
    public RecentFilesMenu(EditorHost host) : base(host, StringResourceLoader.LookupString(-622429483), -1)
    { cms最近使ったもの = new ContextMenuStrip(); }

    /// <summary>
    /// 機能本体
    /// </summary>
    protected override void Execute()
    {
        // アイテムを消す
        cms最近使ったもの.Items.Clear();

        // 最近使ったものリストを取り出す
        var slots = owner.GetProject().Slots;

        // ツールストリップメニューアイテムを追加する
        ToolStripMenuItem[] menuItems = owner.cmu;
        // Stops at the shorter of the two arrays and at the first blank file name, so slots after
        // a gap are never listed.
        for (var i = 0; i < menuItems.Length; i++)
        {
            if (slots.Length <= i
                || string.IsNullOrEmpty(slots[i].FileName)) { break; }

            // Index 9 uses a format without a number, higher indexes one with i + 1, lower ones
            // another with i + 1, e.g. slot 0 is shown as 1.
            if (i == 9) { menuItems[i].Text = string.Format(StringResourceLoader.LookupString(-622426103), slots[i].FileName); } else if (i > 9) { menuItems[i].Text = string.Format(StringResourceLoader.LookupString(-622426090), i + 1, slots[i].FileName); } else { menuItems[i].Text = string.Format(StringResourceLoader.LookupString(-622426009), i + 1, slots[i].FileName); }
            // Tag keeps the slot so the item can be mapped back to it.
            menuItems[i].Tag = slots[i];
            cms最近使ったもの.Items.Add(menuItems[i]);
        }

        // 有効なアイテムがあるなら、表示する
        if (cms最近使ったもの.Items.Count > 0)
        {
            // メニューが画面からはみ出さないようにカーソル位置を調整する
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            var pos = Cursor.Position;
            // Clamps the position so the menu's right edge stays on screen, e.g. 1800 becomes 1720
            // on a 1920-wide screen with a 200-wide menu.
            if (pos.X > bounds.Width - cms最近使ったもの.Width)
            { pos.X = bounds.Width - cms最近使ったもの.Width; }
            if (pos.Y > bounds.Height - cms最近使ったもの.Height)
            { pos.Y = bounds.Height - cms最近使ったもの.Height; }
            // The cursor is moved only when the clamp changed its position.
            if (Cursor.Position != pos) { Cursor.Position = pos; }

            cms最近使ったもの.Show(Cursor.Position);
        }
    }
}
