using System.Windows.Forms;

sealed class RefreshCommand : ListEntry {
	protected override void GetEnabled() {
		// Order: verify, reload the settings, then redraw with them.
		AccessCheck.Verify();
		owner.GetStyleConfig().Reload();
		owner.Notify(EditorHost.ActionKind.Redraw);
	}
}
