/// <summary>
/// Inert preview of the CoreAccessorB button, shown by the toolbar designer.
/// </summary>
internal class SliderEditor : CheckBoxControlBase
{
	public SliderEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, CoreAccessorB.GetCoz(host), caption, font, img)
	{
	}
}
