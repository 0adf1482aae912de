/// <summary>
/// Inert preview of the ItemStateAccessor button, shown by the toolbar designer.
/// </summary>
internal class FolderEditor : ImageButtonControl
{
	public FolderEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ItemStateAccessor.GetState(host), caption, font, img)
	{
	}
}
