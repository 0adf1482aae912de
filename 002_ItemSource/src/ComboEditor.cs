/// <summary>
/// Inert preview of the CanvasAccessor button, shown by the toolbar designer.
/// </summary>
internal class ComboEditor : ImageButtonControl
{
	public ComboEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CanvasAccessor.GetCor(host), caption, font, img)
	{
	}
}
