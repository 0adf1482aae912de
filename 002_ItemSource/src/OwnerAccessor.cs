/*
 * A non-tool ImageButtonControl bound to the host's cop entry, with caption, font and image passed
 * through.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal class OwnerAccessor : ImageButtonControl
{
	public OwnerAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetOwner(host), caption, font, img)
	{
	}

	public static ListEntry GetOwner(EditorHost host)
	{
		return host.cop;
	}
}
