/// <summary>
/// Inert preview of the KeySelector button, shown by the toolbar designer.
/// </summary>
internal class LayoutEditor : CheckBoxControlBase
{
	public LayoutEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, KeySelector.SelectKey(host), caption, font, img)
	{
	}
}
