/// <summary>
/// Inert preview of the SessionAccessor button, shown by the toolbar designer.
/// </summary>
internal class MenuEditor : ImageButtonControl
{
	public MenuEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, SessionAccessor.GetSession(host), caption, font, img)
	{
	}
}
