/// <summary>
/// Inert preview of the SecondaryCommandProvider button, shown by the toolbar designer.
/// </summary>
internal class StripEditor : ImageButtonControl
{
	public StripEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, SecondaryCommandProvider.GetCps(host), caption, font, img)
	{
	}
}
