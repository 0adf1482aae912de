/// <summary>
/// Inert preview of the CprAccessor button, shown by the toolbar designer.
/// </summary>
internal class MarkerEditor : ImageButtonControl
{
	public MarkerEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CprAccessor.GetCpr(host), caption, font, img)
	{
	}
}
