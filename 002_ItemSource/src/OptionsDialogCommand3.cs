/// <summary>
/// Calls ItemBase.DisposeSelected first, then shows an OptionsForm over the owner's style config
/// and item sequence; afterwards it raises RaiseChanged and refreshes, and the form is always
/// disposed.
/// </summary>
internal sealed class OptionsDialogCommand3 : ListEntry
{
	public OptionsDialogCommand3(EditorHost host, string name, int index = -1) : base(host, name, index) { }
	protected override void Execute()
	{
		ItemBase.DisposeSelected(owner);
		OptionsForm optionsForm = new OptionsForm(true, owner.GetStyleConfig(), owner.GetItemSequence(), (bool[])null, (ViewSettings.ItemPath)null);
		try
		{
			optionsForm.ShowDialog();
			owner.GetStyleConfig().RaiseChanged();
			owner.cru(EditorHost.ActionKind.Refresh);
		}
		finally
		{
			optionsForm.Dispose();
		}
	}
}
