/// <summary>
/// Inert preview of the PreviewAccessor button, shown by the toolbar designer.
/// </summary>
internal class GroupEditor : ImageButtonControl
{
	public GroupEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, PreviewAccessor.GetPreview(host), caption, font, img)
	{
	}
}
