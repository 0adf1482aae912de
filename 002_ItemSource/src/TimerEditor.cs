/// <summary>
/// Inert preview of the SecondaryCommandLocator button, shown by the toolbar designer.
/// </summary>
internal class TimerEditor : ImageButtonControl
{
	public TimerEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, SecondaryCommandLocator.GetSecondaryCommand(host), caption, font, img)
	{
	}
}
