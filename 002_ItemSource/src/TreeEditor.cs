/// <summary>
/// Inert preview of the OwnerAccessor button, shown by the toolbar designer.
/// </summary>
internal class TreeEditor : ImageButtonControl
{
	public TreeEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, OwnerAccessor.GetOwner(host), caption, font, img)
	{
	}
}
