/// <summary>
/// Inert preview of the CowAccessor button, shown by the toolbar designer.
/// </summary>
internal class ProgressEditor : ImageButtonControl
{
	public ProgressEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CowAccessor.GetCow(host), caption, font, img)
	{
	}
}
