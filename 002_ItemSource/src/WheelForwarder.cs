/// <summary>
/// Intercepts window message 522 and passes it to the nearest ancestor HostControl instead of the
/// sheet; without such an ancestor, the message is dropped.
/// </summary>
internal sealed class WheelForwarder : GrapeCity.Win.ElTabelleSheet.Sheet
{
	protected override void WndProc(ref global::System.Windows.Forms.Message m)
	{
		if (m.Msg == 522)
		{
			global::System.Windows.Forms.Control control = this.Parent;
			while (control != null)
			{
				HostControl host = control as HostControl;
				if (host != null)
				{
					host.__n076dda519b64033b86b88f67(ref m);
					return;
				}
				control = control.Parent;
			}
			return;
		}
		base.WndProc(ref m);
	}
}
