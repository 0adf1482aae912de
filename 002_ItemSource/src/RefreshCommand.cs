/*
 * Command that checks access, reloads the style configuration, then asks the owner to redraw.
 */
using System.Windows.Forms;

sealed class RefreshCommand : ListEntry {
	public RefreshCommand(EditorHost host, string name, int index = -1) : base(host, name, index) { }
	protected override void Execute() {
		AccessCheck.Verify();
		owner.GetStyleConfig().Reload();
		owner.cru(EditorHost.ActionKind.Redraw);
	}
}
