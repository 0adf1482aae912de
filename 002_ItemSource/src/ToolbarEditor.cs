/// <summary>
/// Inert preview of the ToolFactory button, shown by the toolbar designer.
/// </summary>
internal class ToolbarEditor : CheckBoxControlBase
{
	public ToolbarEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ToolFactory.GetEditorTool(host), caption, font, img)
	{
	}
}
