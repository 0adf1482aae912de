/*
 * A non-tool CheckBoxControlBase bound to the host's CountTool item, with caption, font and image
 * passed through.
 */
using System.Windows.Forms;

internal class ImageCheckBoxControl : CheckBoxControlBase
{
	public ImageCheckBoxControl(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetHost(host), caption, font, img)
	{
	}

	public static ItemBase GetHost(EditorHost host)
	{
		return host.CountTool;
	}
}
