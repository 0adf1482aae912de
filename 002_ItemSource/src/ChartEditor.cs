/// <summary>
/// Inert preview of the ResolverA button, shown by the toolbar designer.
/// </summary>
internal class ChartEditor : CheckBoxControlBase
{
	public ChartEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ResolverA.ResolveView(host), caption, font, img)
	{
	}
}
