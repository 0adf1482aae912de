/// <summary>
/// Inert preview of the ControllerAccessor button, shown by the toolbar designer.
/// </summary>
internal class StatusEditor : ImageButtonControl
{
	public StatusEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ControllerAccessor.GetController(host), caption, font, img)
	{
	}
}
