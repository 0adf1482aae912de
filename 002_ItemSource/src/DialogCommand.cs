/// <summary>
/// Shows MainForm3 modally, then calls owner.cru with Refresh; the finally block disposes the form
/// even when showing or refreshing throws.
/// </summary>
internal sealed class DialogCommand : ListEntry
{
	public DialogCommand(EditorHost host, string name, int index = -1) : base(host, name, index) { }
	protected override void Execute()
	{
		MainForm3 mainForm = new MainForm3(owner);
		try
		{
			mainForm.ShowDialog();
			owner.cru(EditorHost.ActionKind.Refresh);
		}
		finally
		{
			mainForm.Dispose();
		}
	}
}
