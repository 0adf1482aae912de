/// <summary>
/// Inert preview of the PrimaryCommandProvider button, shown by the toolbar designer.
/// </summary>
internal class ThemeEditor : ImageButtonControl
{
	public ThemeEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, PrimaryCommandProvider.GetCpu(host), caption, font, img)
	{
	}
}
