/*
 * A NumericUpDown that passes mouse-wheel messages to the nearest HostControl ancestor instead of
 * stepping its own value. It also raises its own value-changed event whenever the edit box text
 * parses as a decimal, even before that text is committed as Value. Subscribers are added and
 * removed with a lock-free compare-and-swap loop on one delegate field. OnValueChanged hands that
 * field, the sender and the arguments to ControlHelper.hco.
 */
using System;
using System.Windows.Forms;

internal sealed class NotifyingNumericUpDown : System.Windows.Forms.NumericUpDown
{
	public sealed class ValueChangedEventArgs2 : EventArgs
	{
		public decimal Value;

		public ValueChangedEventArgs2(decimal num)
		{
			this.Value = num;
		}
	}
	private System.EventHandler<ValueChangedEventArgs2> valueChanged;
	public NotifyingNumericUpDown()
	{

	}

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		// マウスホイール？
		const System.Int32 WM_MOUSEWHEEL = 522;
		// Wheel messages never reach base.WndProc. If no HostControl ancestor exists, the message
		// is simply dropped.
		if (m.Msg == WM_MOUSEWHEEL)
		{
			// The walk stops at the first match, so the closest HostControl ancestor receives the
			// message.
			HostControl mr = null;

			// 親のオブジェクトを探す
			for (Control target = this.Parent; target != null; target = target.Parent)
			{
				HostControl w = target as HostControl;
				if (w != null)
				{
					mr = w;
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

	protected override void OnTextBoxTextChanged(object sender, EventArgs e)
	{
		// 親クラスのメソッドも必ず呼び出し
		base.OnTextBoxTextChanged(sender, e);

		// コントロールを取得
		var _txt = sender as System.Windows.Forms.TextBox;

		if (_txt != null)
		{
			// TryParse overwrites the initial 0. Partial input such as "" or "-" fails to parse,
			// so no event is raised for it.
			ValueChangedEventArgs2 nArgs = new ValueChangedEventArgs2(0);
			if (decimal.TryParse(_txt.Text, out nArgs.Value))
				OnValueChanged(nArgs);
		}
	}
	public void AddValueChanged(EventHandler<ValueChangedEventArgs2> handle)
	{
		System.EventHandler<ValueChangedEventArgs2> OldHandler;
		System.EventHandler<ValueChangedEventArgs2> PushHandler = valueChanged;
		do
		{
			OldHandler = PushHandler;
			System.EventHandler<ValueChangedEventArgs2> NewHandler = (EventHandler<ValueChangedEventArgs2>)System.Delegate.Combine(OldHandler, handle);
			// If another thread replaced the delegate after it was read, the exchange fails and
			// the loop retries with the newer value, so concurrent adds are not lost.
			PushHandler = System.Threading.Interlocked.CompareExchange(ref valueChanged, NewHandler, OldHandler);
		} while (PushHandler != OldHandler);
	}
	public void RemoveValueChanged(EventHandler<ValueChangedEventArgs2> handle)
	{
		System.EventHandler<ValueChangedEventArgs2> OldHandler;
		System.EventHandler<ValueChangedEventArgs2> PushHandler = valueChanged;
		do
		{
			OldHandler = PushHandler;
			// Removing the only subscriber leaves the field null.
			System.EventHandler<ValueChangedEventArgs2> NewHandler = (EventHandler<ValueChangedEventArgs2>)System.Delegate.Remove(OldHandler, handle);
			PushHandler = System.Threading.Interlocked.CompareExchange(ref valueChanged, NewHandler, OldHandler);
		} while (PushHandler != OldHandler);
	}

	protected void OnValueChanged(ValueChangedEventArgs2 e)
	{
		ControlHelper.hco<ValueChangedEventArgs2>(this.valueChanged, this, e);
	}
}
