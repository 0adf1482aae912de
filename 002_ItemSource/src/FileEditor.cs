/// <summary>
/// Inert preview of the FileHost button, shown by the toolbar designer.
/// </summary>
internal class FileEditor : ImageButtonControl
{
	public FileEditor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(true, FileHost.GetCpf(host), caption, font, img)
	{
	}
}
