/// <summary>
/// Inert preview of the SettingsAccessor button, shown by the toolbar designer.
/// </summary>
internal class ListEditor : ImageButtonControl
{
	public ListEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, SettingsAccessor.GetSettings(host), caption, font, img)
	{
	}
}
