/*
 * ComboBox for an EditorHost owner that drops WM_MOUSEWHEEL unless its list is open, and outside
 * DropDownList style reports every command key as unhandled.
 */
using System.Windows.Forms;

/// <summary>ドロップダウンしていないときはマウスホイールを無視する ComboBox クラス</summary>
sealed class NoEditComboBox : ComboBox {
	public EditorHost owner = null;

	protected override void WndProc(ref Message message) {
		if (message.Msg == 0x20a) {
			if (DroppedDown == false) {
				return;
			}
		}
		base.WndProc(ref message);
	}

	protected override bool ProcessCmdKey(ref Message message, Keys keyData) {
		if (DropDownStyle == ComboBoxStyle.DropDownList) {
			return base.ProcessCmdKey(ref message, keyData);
		} else {
			// Returning false leaves the key to normal processing instead of handling it as a
			// command key.
			return false;
		}
	}
}
