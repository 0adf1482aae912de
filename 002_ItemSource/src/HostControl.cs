using System.Windows.Forms;

/// <summary>
/// A window that takes mouse-wheel messages forwarded from the controls it contains.
/// </summary>
internal interface HostControl
{
	void __n076dda519b64033b86b88f67(ref Message m);
}
