/*
 * A NumericUpDown that sends wheel messages (522) to its closest HostControl ancestor and drops
 * them if there is none. All other messages go to the default NumericUpDown handling.
 */
using System.Windows.Forms;

internal sealed class WheelForwardingUpDown : NumericUpDown
{
	protected override void WndProc(ref Message m)
	{
		HostControl mr = default;

		if (m.Msg == 522)
		{
			// 親のオブジェクトを探す
			for (Control control = this.Parent; control != null; control = control.Parent)
			{
				if (control is HostControl host)
				{
					mr = host;
					break;
				}
			}

			if (mr != null)
			{
				mr.__n076dda519b64033b86b88f67(ref m);
				return;
			}
			return;
		}
		base.WndProc(ref m);
	}
}
