/// <summary>
/// Inert preview of the ComAccessor button, shown by the toolbar designer.
/// </summary>
internal class TextBoxEditor : ImageButtonControl
{
	public TextBoxEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ComAccessor.GetCom(host), caption, font, img)
	{
	}
}
