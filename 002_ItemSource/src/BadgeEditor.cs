/// <summary>
/// Inert preview of the CptAccessor button, shown by the toolbar designer.
/// </summary>
internal class BadgeEditor : ImageButtonControl
{
	public BadgeEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CptAccessor.GetCpt(host), caption, font, img)
	{
	}
}
