internal sealed class OptionsDialogCommand3 : ListEntry
{
	protected override void Execute()
	{
		ItemBase.DisposeSelected(owner);
		OptionsForm optionsForm = new OptionsForm(true, owner.GetSettings(), owner.GetSettings(), (bool[])null, (ViewSettings.ItemPath)null);
		try
		{
			optionsForm.ShowDialog();
			// Applied and refreshed whatever the dialog result, including a cancelled dialog.
			owner.GetSettings().Apply();
			owner.RaiseAction(EditorHost.ActionKind.Refresh);
		}
		finally
		{
			optionsForm.Dispose();
		}
	}
}
