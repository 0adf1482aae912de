/// <summary>
/// Toolbar button for the host's select tool.
/// </summary>
internal class CoreServiceProvider : CheckBoxControlBase
{
	public CoreServiceProvider(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetSelectTool(host), caption, font, img)
	{
	}

	public static ItemBase GetSelectTool(EditorHost host)
	{
		return host.SelectTool;
	}
}
