/// <summary>
/// Inert preview of the ToolbarAccessor button, shown by the toolbar designer.
/// </summary>
internal class PanelEditor : ImageButtonControl
{
	public PanelEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ToolbarAccessor.GetCpn(host), caption, font, img)
	{
	}
}
