using System.Windows.Forms;

sealed class ShowSelectionDialog : ListEntry {
	/// <summary>用紙サイズを選ぶダイアログを表示します。</summary>
	protected override void GetEnabled() {
		// The selection is disposed before the modal dialog opens.
		ItemBase.DisposeSelected(owner);
		PaperSizeDialog dialog = new PaperSizeDialog(new System.Drawing.Point(-1, -1), 
			false, owner.GetStyleConfig().GetPaperSize());
		try {
			if (dialog.ShowDialog() == DialogResult.OK) {
				owner.Post(new ThumbnailSizer(owner.GetStyleConfig().
					GetPaperSize(), dialog.SelectedSize));
			}
			// The redraw runs after both OK and cancel; the size change is posted only on OK.
			owner.Notify(EditorHost.ActionKind.Redraw);
		} finally {
			dialog.Dispose();
		}
	}
}
