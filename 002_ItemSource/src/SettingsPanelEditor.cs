/// <summary>
/// Inert preview of the ColumnHelper button, shown by the toolbar designer.
/// </summary>
internal class SettingsPanelEditor : ImageButtonControl
{
	public SettingsPanelEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ColumnHelper.GetColumnCollection(host), caption, font, img)
	{
	}
}
