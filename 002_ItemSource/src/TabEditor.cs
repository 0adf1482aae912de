/// <summary>
/// Inert preview of the CoreServiceProvider button, shown by the toolbar designer.
/// </summary>
internal class TabEditor : CheckBoxControlBase
{
	public TabEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CoreServiceProvider.GetSelectTool(host), caption, font, img)
	{
	}
}
