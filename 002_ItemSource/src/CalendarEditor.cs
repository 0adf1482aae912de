/// <summary>
/// Inert preview of the ImageCheckBoxControl button, shown by the toolbar designer.
/// </summary>
internal class CalendarEditor : CheckBoxControlBase
{
	public CalendarEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ImageCheckBoxControl.GetHost(host), caption, font, img)
	{
	}
}
