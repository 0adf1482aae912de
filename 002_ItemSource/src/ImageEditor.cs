/// <summary>
/// Inert preview of the ProfileAccessor button, shown by the toolbar designer.
/// </summary>
internal class ImageEditor : ImageButtonControl
{
	public ImageEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ProfileAccessor.GetProfile(host), caption, font, img)
	{
	}
}
