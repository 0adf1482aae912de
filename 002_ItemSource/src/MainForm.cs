/*
 * Main window built around an EditorHost. The public constructor creates the host and its menu
 * container, copies the host's screen settings (colour, size, maximize state, title) onto the
 * form, and subscribes to the host's change events to keep the form in step. Keys go first to
 * transactions looked up from those settings. Wheel input, whether from the form or forwarded from
 * a child, is converted to the host's client coordinates. Message 0xA4 opens a context menu built
 * from two host items.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public sealed partial class MainForm : Form, HostControl {
	#region Form
	private EditorHost presenter;
	private ToolStripLayoutContainer appMenu;
	private ContextMenuStrip starupMenu;
	private System.ComponentModel.IContainer components;
	
	private MainForm() {
		InitializeComponent();
	}

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.SuspendLayout();
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Name = "MainForm";
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Chains to the private constructor so that InitializeComponent runs before the host, the menu
	/// and the event handlers are created.
	/// </summary>
	public MainForm(string args) : this() {
		this.presenter = new EditorHost(this, args);
		this.appMenu = new ToolStripLayoutContainer(this.presenter);
		presenter.MenuGenerator = appMenu;

		this.starupMenu = new ContextMenuStrip();
		
		//フォームサイズの設定
		this.BackColor = presenter.info画面情報.Backcolor;
		this.Size = presenter.info画面情報.Size;
		if (presenter.info画面情報.Maximize) {
			this.WindowState = FormWindowState.Maximized;
		} else {
			this.WindowState = FormWindowState.Normal;
		}
		
		//メニューバーを生成
		this.Controls.Add(appMenu);
		// Layout is computed only after the container is added to Controls, and only then is its
		// strip made the form's main menu.
		this.appMenu.ComputeLayout();
		this.MainMenuStrip = appMenu.GetMenuStrip();
		
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(presenter.OnClosed);
		this.presenter.BackColorChanged += (sender, e) => { this.BackColor = ((EditorHost)sender).info画面情報.Backcolor; };
		this.presenter.MaximizeChanged += (sender, e) => {
			if (((EditorHost)sender).info画面情報.Maximize) {
				this.WindowState = FormWindowState.Maximized;
			} else {
				this.WindowState = FormWindowState.Normal;
			}
		};
		this.presenter.SizeChanged += (sender, e) => { this.Size = ((EditorHost)sender).info画面情報.Size; };
		
		//タイトル表示
		StringBuilder sb = new StringBuilder();
		if (string.IsNullOrEmpty(presenter.info画面情報.タイトル)) {
			sb.Append("丸棒プロ帳票印刷");
		} else {
			sb.Append(presenter.info画面情報.タイトル);
		}
		sb.Append(" Version ");
		sb.Append(Application.ProductVersion);
		// The document ID part is appended only when an ID is set, labelled by whether that ID is
		// a drawing name.
		if (!string.IsNullOrEmpty(presenter.info画面情報.DocumentID)) {
			if (presenter.info画面情報.DocumentIDは図面名なのか) {
				sb.Append("(図面名: ");
			} else {
				sb.Append("(文書ID: ");
			}
			sb.Append(presenter.info画面情報.DocumentID);
		}
		this.Text = sb.ToString();

		this.KeyDown += this.MainForm_KeyDown;

		//スプラッシュウィンドウを閉じる
		if (AccessCheck.splash != null) {
			// Hiding and pumping messages before Close lets the hide take effect; nulling the
			// field keeps a second form from closing it again.
			AccessCheck.splash.Visible = false;
			Application.DoEvents();
			AccessCheck.splash.Close();
			AccessCheck.splash = null;
		}
	}
	protected override void WndProc(ref Message m) {
		// Only message 0xA4 leaves the loop. Every other message is passed to the base handler and
		// returns, so 0xA4 never gets default handling.
		for (; ; ) {
			if (m.Msg == 0xA4) {
				break;
			}
			base.WndProc(ref m);
			return;
		}

		this.starupMenu.Items.Clear();
		this.starupMenu.Items.Add(this.presenter.mnu短縮モード);
		this.starupMenu.Items.Add(this.presenter.mnu右クリックメニュー);
		this.starupMenu.Show(System.Windows.Forms.Cursor.Position);
	}
	#endregion

	#region ウィンドウの背景を消去しない
	/// <summary>
	/// The empty override means the background is never erased, so nothing fills the client area
	/// before painting on top.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e) {
	}
	#endregion

	#region ProcessCmdKey
	protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData) {
		ITransaction sd = presenter.info画面情報.Find(keyData);
		if (sd != null) {
			// The key counts as handled only if a matching transaction commits; otherwise the base
			// class processes it.
			if (sd.Commit()) {
				return true;
			}
		}

		return base.ProcessCmdKey(ref msg, keyData);
	}
	#endregion

	#region マウスホイールを作業の画面拡大/縮小に割り当てる
	protected override void OnMouseWheel(MouseEventArgs e) {
		// Form client to screen to presenter client coordinates, so the presenter gets the pointer
		// in its own space.
		// The pointer is read from the screen: Mono passes the wheel up from the child with the
		// child's coordinates.
		Point ptClient = System.Windows.Forms.Cursor.Position;
		ptClient = presenter.PointToClient(ptClient);
		presenter.OnMouseWheel(new HandledMouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, ptClient.X, ptClient.Y, e.Delta));
	}
	#endregion

	#region キー入力
	private void MainForm_KeyDown(object sender, KeyEventArgs e) {
		// A key reaches the form itself only while no child has the focus: give it back to the
		// drawing.
		if (!presenter.Focused) {
			presenter.Focus();
		}
	}
	#endregion

	#region 子コントロールから転送されたマウスホイール
	public void __n076dda519b64033b86b88f67(ref Message m) {
		// WM_MOUSEWHEEL: the high word of WParam is the delta, LParam the pointer in screen
		// coordinates.
		long wParam = m.WParam.ToInt64();
		long lParam = m.LParam.ToInt64();
		// Casting each 16-bit word to short keeps negative values. A low word of 0xFFF6 gives x =
		// -10, and a WParam high word of 0xFF88 gives a delta of -120.
		Point ptClient = presenter.PointToClient(new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF)));
		presenter.OnMouseWheel(new HandledMouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, ptClient.X, ptClient.Y, (short)((wParam >> 16) & 0xFFFF)));
	}
	#endregion

	#region 破棄
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (this.components != null) {
				this.components.Dispose();
			}
		}

		base.Dispose(disposing);
	}
	#endregion
}
