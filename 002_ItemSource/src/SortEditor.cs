/// <summary>
/// Inert preview of the ResolverC button, shown by the toolbar designer.
/// </summary>
internal class SortEditor : CheckBoxControlBase
{
	public SortEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ResolverC.ResolveHostView(host), caption, font, img)
	{
	}
}
