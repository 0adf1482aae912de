internal sealed class DialogCommand : ListEntry
{
	protected override void Execute()
	{
		MainForm3 mainForm = new MainForm3(owner);
		try
		{
			mainForm.ShowDialog();
			// Refresh runs once the modal dialog closes, whatever its result.
			owner.RaiseAction(EditorHost.ActionKind.Refresh);
		}
		finally
		{
			mainForm.Dispose();
		}
	}
}
