/// <summary>
/// Inert preview of the ShapeAccess button, shown by the toolbar designer.
/// </summary>
internal class ScrollEditor : ImageButtonControl
{
	public ScrollEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ShapeAccess.GetPage(host), caption, font, img)
	{
	}
}
