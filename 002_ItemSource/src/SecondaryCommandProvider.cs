/// <summary>
/// Toolbar button for the host's cps command.
/// </summary>
internal class SecondaryCommandProvider : ImageButtonControl
{
	public SecondaryCommandProvider(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetCps(host), caption, font, img)
	{
	}

	public static ListEntry GetCps(EditorHost host)
	{
		return host.cps;
	}
}
