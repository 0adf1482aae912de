using System.Windows.Forms;

/// <summary>ドロップダウンしていないときのマウスホイールを
/// 親の HostControl に渡す ComboBox クラス</summary>
sealed class WheelForwardingComboBox : ComboBox {
	/// <summary>ウィンドウ・プロシジャ。オーバーライド。
	/// ドロップダウンしていないときの WM_MOUSEWHEEL メッセージは
	/// 親の HostControl に渡し、後はそのまま処理します。</summary>
	/// <param name="message">Windows メッセージ</param>
	protected override void WndProc(ref Message message) {
		// 0x20A is WM_MOUSEWHEEL; while the list is closed the wheel goes to the nearest
		// HostControl ancestor instead of changing the selection.
		if (message.Msg == 0x20A && !DroppedDown) {
			for (Control parent = Parent; parent != null; parent = parent.Parent) {
				HostControl hostControl = parent as HostControl;
				if (hostControl != null) {
					hostControl.__n076dda519b64033b86b88f67(ref message);
					return;
				}
			}
		} else {
			base.WndProc(ref message);
		}
	}
}
