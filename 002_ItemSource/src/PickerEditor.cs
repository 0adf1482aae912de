/// <summary>
/// Inert preview of the CoreAccessorA button, shown by the toolbar designer.
/// </summary>
internal class PickerEditor : ImageButtonControl
{
	public PickerEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CoreAccessorA.GetCoy(host), caption, font, img)
	{
	}
}
