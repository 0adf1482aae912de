/// <summary>
/// Inert preview of the PrimaryCommandLocator button, shown by the toolbar designer.
/// </summary>
internal class ButtonEditor2 : ImageButtonControl
{
	public ButtonEditor2(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, PrimaryCommandLocator.GetPrimaryCommand(host), caption, font, img)
	{
	}
}
