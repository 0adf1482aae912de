/// <summary>
/// Inert preview of the ResolverB button, shown by the toolbar designer.
/// </summary>
internal class GridEditor : ImageButtonControl
{
	public GridEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ResolverB.ResolveCommand(host), caption, font, img)
	{
	}
}
