/// <summary>
/// Inert preview of the HistoryAccessor button, shown by the toolbar designer.
/// </summary>
internal class LabelEditor2 : ImageButtonControl
{
	public LabelEditor2(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, HistoryAccessor.GetHistory(host), caption, font, img)
	{
	}
}
