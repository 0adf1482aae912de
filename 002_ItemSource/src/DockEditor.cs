/// <summary>
/// Inert preview of the ToolResolver button, shown by the toolbar designer.
/// </summary>
internal class DockEditor : ToggleButtonControl
{
	public DockEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ToolResolver.GetDefaultTool(host), caption, font, img)
	{
	}
}
