/*
 * Command that disposes the owner's selected items, shows a paper-size dialog seeded with the
 * current view size, and on OK hands the old and chosen sizes to the owner; it always redraws and
 * disposes the dialog.
 */
using System.Windows.Forms;

sealed class ShowSelectionDialog : ListEntry {
	public ShowSelectionDialog(EditorHost host, string name, int index = -1) : base(host, name, index) { }
	/// <summary>用紙サイズを選ぶダイアログを表示します。</summary>
	protected override void Execute() {
		ItemBase.DisposeSelected(owner);
		PaperSizeDialog dialog = new PaperSizeDialog(new System.Drawing.Point(-1, -1), 
			false, owner.GetDocument().GetViewSize());
		try {
			if (dialog.ShowDialog() == DialogResult.OK) {
				owner.crt(new ThumbnailSizer(owner.GetDocument().
					GetViewSize(), dialog.SelectedSize));
			}
			// The redraw runs whether the dialog was confirmed or cancelled.
			owner.cru(EditorHost.ActionKind.Redraw);
		} finally {
			dialog.Dispose();
		}
	}
}
