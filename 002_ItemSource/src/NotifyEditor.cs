/// <summary>
/// Inert preview of the ToolHostFactory button, shown by the toolbar designer.
/// </summary>
internal class NotifyEditor : ImageButtonControl
{
	public NotifyEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ToolHostFactory.GetToolHost(host), caption, font, img)
	{
	}
}
