/// <summary>
/// Inert preview of the TertiaryCommandLocator button, shown by the toolbar designer.
/// </summary>
internal class WizardEditor : ImageButtonControl
{
	public WizardEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, TertiaryCommandLocator.GetTertiaryCommand(host), caption, font, img)
	{
	}
}
