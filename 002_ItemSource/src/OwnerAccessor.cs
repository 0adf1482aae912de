using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal class OwnerAccessor : ImageButtonControl
{
	/// <summary>
	/// Returns the host's OwnerEntry without any checks.
	/// </summary>
	public static ListEntry GetOwner(EditorHost host)
	{
		return host.OwnerEntry;
	}
}
