/// <summary>
/// Inert preview of the ConfigLookup button, shown by the toolbar designer.
/// </summary>
internal class SearchEditor : CheckBoxControlBase
{
	public SearchEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, ConfigLookup.GetPrimaryFrame(host), caption, font, img)
	{
	}
}
