/// <summary>
/// Opens the shortcut key editor (ShortcutEditorForm) over the project's Hotkeys.
/// </summary>
sealed class ShortcutEditorCommand : ListEntry
{
	public ShortcutEditorCommand(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		ItemBase.DisposeSelected(this.owner);
		this.owner.CommitPending();
		using (ShortcutEditorForm form = new ShortcutEditorForm(this.owner))
		{
			form.ShowDialog();
			this.owner.cru(EditorHost.ActionKind.DialogClosed);
		}
	}
}
