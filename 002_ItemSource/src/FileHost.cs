/// <summary>
/// Toolbar button for the host's cpf command.
/// </summary>
internal class FileHost : ImageButtonControl
{
	public FileHost(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetCpf(host), caption, font, img)
	{
	}

	public static ListEntry GetCpf(EditorHost host)
	{
		return host.cpf;
	}
}
