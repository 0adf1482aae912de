/// <summary>
/// Inert preview of the EplSelector button, shown by the toolbar designer.
/// </summary>
internal class PreviewEditor : ToggleButtonControl
{
	public PreviewEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, EplSelector.SelectEpl(host), caption, font, img)
	{
	}
}
