/// <summary>
/// Inert preview of the WindowLocator button, shown by the toolbar designer.
/// </summary>
internal class FilterEditor : CheckBoxControlBase
{
	public FilterEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, WindowLocator.GetOwnerWindow(host), caption, font, img)
	{
	}
}
