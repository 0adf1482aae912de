/// <summary>
/// Inert preview of the StateAccessor button, shown by the toolbar designer.
/// </summary>
internal class DialogEditor : ImageButtonControl
{
	public DialogEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, StateAccessor.GetState(host), caption, font, img)
	{
	}
}
