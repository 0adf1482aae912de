/// <summary>
/// Toolbar button for the host's cpu command.
/// </summary>
internal class PrimaryCommandProvider : ImageButtonControl
{
	public PrimaryCommandProvider(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetCpu(host), caption, font, img)
	{
	}

	public static ListEntry GetCpu(EditorHost host)
	{
		return host.cpu;
	}
}
