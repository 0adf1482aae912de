/*
 * Check-box control whose base receives the host's cpi item, through GetOwnerWindow, along with
 * the caption, font and image.
 */
using System.Runtime.CompilerServices;

internal class WindowLocator : CheckBoxControlBase
{
	public WindowLocator(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetOwnerWindow(host), caption, font, img)
	{
	}

	public static ItemBase GetOwnerWindow(EditorHost host)
	{
		return host.cpi;
	}
}
