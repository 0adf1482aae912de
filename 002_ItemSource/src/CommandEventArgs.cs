/// <summary>
/// A host command (undo, redo, cut, paste) offered to the running tool first: Handled means the
/// tool dealt with it, Cancelled that the host must not run it.
/// </summary>
internal sealed class CommandEventArgs : System.EventArgs
{
	public bool Handled;

	public bool Cancelled;
}
