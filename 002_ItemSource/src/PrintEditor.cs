/// <summary>
/// Inert preview of the EpkSelector button, shown by the toolbar designer.
/// </summary>
internal class PrintEditor : ToggleButtonControl
{
	public PrintEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, EpkSelector.SelectEpk(host), caption, font, img)
	{
	}
}
