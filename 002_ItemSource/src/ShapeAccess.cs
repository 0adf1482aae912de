/// <summary>
/// Image button bound to the host's cpb entry, showing the given caption, font and image.
/// </summary>
internal class ShapeAccess : ImageButtonControl
{
	public ShapeAccess(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetPage(host), caption, font, img)
	{
	}

	public static ListEntry GetPage(EditorHost host)
	{
		return host.cpb;
	}
}
