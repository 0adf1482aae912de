/*
 * Runs a one-row MultiRow grid as a horizontal control strip for an EditorHost. Edits to its
 * layout, orientation (向き) and figure-count (図形数) cells become changes to
 * Controller.GetProject().Layout or SelectionEventArgs2 notifications sent through Controller.crt,
 * and its Add, Replace and Remove cells send those items when clicked. The MBCancel flag is raised
 * whenever this code writes cell values itself, so OnCellEditedFormattedValueChanged does not send
 * those writes back to the controller. MBMirI and MBMirN hold the orientation and figure-count
 * state and refill those cells when validation leaves them empty. Two arrow buttons move the first
 * displayed cell through ScrollStart, and a timer updates their enabled state after scrolling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GrapeCity.Win.MultiRow;

/// <summary>
/// コントロールパネルのコントロール
/// </summary>
internal sealed partial class PageNavigatorControl2 : UserControl, IDisplayState
{
	/// <summary>
	/// スクロール位置の候補となるセル名
	/// </summary>
	private static readonly string[] ScrollStart = new string[]
	{
		StringResourceLoader.LookupString(-622443436), StringResourceLoader.LookupString(-622443289), StringResourceLoader.LookupString(-622443266),
		StringResourceLoader.LookupString(-622443190), StringResourceLoader.LookupString(-622443345), StringResourceLoader.LookupString(-622443380),
	};


	/// <summary>
	/// 図形パネルのコントローラ
	/// </summary>
	private readonly EditorHost Controller;


	/// <summary>
	/// 図形数のセルを使う場合は true
	/// </summary>
	private readonly bool BNoSymmtric;


	/// <summary>
	/// セル更新イベントハンドラを無効にするフラグ
	/// </summary>
	private bool MBCancel = false;


	/// <summary>
	/// 対称図形の向きの目標値
	/// </summary>
	private bool MBMirI = false;


	/// <summary>
	/// 対称図形の図形数の状態
	/// </summary>
	private bool MBMirN;


	/// <summary>
	/// スクロール量
	/// </summary>
	private int MIScroll;


	/// <summary>
	/// スクロール後のボタン更新タイマー
	/// </summary>
	private System.Windows.Forms.Timer MScrollTimer;


	/// <summary>
	/// コンポーネント
	/// </summary>
	private System.ComponentModel.IContainer components;


	/// <summary>
	/// 右移動ボタン
	/// </summary>
	private System.Windows.Forms.Button ButtonMoveR;


	/// <summary>
	/// パネルのセル
	/// </summary>
	private WheelForwardingMultiRow cell_iaarrange;


	/// <summary>
	/// パネルのテンプレート
	/// </summary>
	private FilterRowTemplate template_iaarrange;


	/// <summary>
	/// 左移動ボタン
	/// </summary>
	private System.Windows.Forms.Button ButtonMoveL;


#region メソッド
	/// <summary>
	/// Only builds the child controls; Controller stays null and no scroll timer exists until the
	/// two-argument constructor runs, so Reset, ExecAlign and the cell handlers need that
	/// constructor.
	/// </summary>
	public PageNavigatorControl2()
	{
		InitializeComponent();
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="Form">図形パネルのコントローラ</param>
	/// <param name="BNoTM">図形数のセルを使う場合は true</param>
	public PageNavigatorControl2(EditorHost Form, bool BNoTM) : this()
	{
		this.Controller = Form;
		this.BNoSymmtric = BNoTM;

		// Both arrow buttons take their images from the controller's image list, index 0 for left
		// and 1 for right, overriding the indexes set in InitializeComponent.
		this.ButtonMoveL.ImageList = Controller.cqj.hvq;
		this.ButtonMoveL.ImageIndex = 0;

		this.ButtonMoveR.ImageList = Controller.cqj.hvq;
		this.ButtonMoveR.ImageIndex = 1;

		// The style is read, changed and assigned back as a whole; selection colors equal the
		// control's own colors, so a selected cell looks the same as an unselected one.
		CellStyle style = this.cell_iaarrange.DefaultCellStyle;
		style.SelectionBackColor = this.BackColor;
		style.SelectionForeColor = this.ForeColor;
		style.ImeMode = ImeMode.Disable;
		this.cell_iaarrange.DefaultCellStyle = style;

		this.cell_iaarrange.EditMode = EditMode.EditOnKeystrokeOrShortcutKey;
		this.cell_iaarrange.CurrentCellBorderLine = new Line(LineStyle.None, Color.Empty);
		this.cell_iaarrange.AllowAutoExtend = false;
		this.cell_iaarrange.AllowCellContentFloat = false;
		this.cell_iaarrange.AllowClipboard = false;
		this.cell_iaarrange.AllowDrop = false;
		this.cell_iaarrange.AllowMouseWheelAutoScrolling = true;
		this.cell_iaarrange.AllowUserToAddRows = false;
		this.cell_iaarrange.AllowUserToDeleteRows = false;
		this.cell_iaarrange.AllowUserToResize = false;
		this.cell_iaarrange.AllowUserToReverseSelect = false;
		this.cell_iaarrange.AllowUserToShiftSelect = false;
		this.cell_iaarrange.AllowUserToZoom = false;
		// The grid holds exactly one row, which is why every handler below ignores rows other than
		// 0.
		this.cell_iaarrange.RowCount = 1;
		// Starts with the first ScrollStart cell at the left edge, so MIScroll's initial 0 matches
		// the view.
		this.cell_iaarrange.FirstDisplayedCellPosition = new CellPosition(0, StringResourceLoader.LookupString(-622443436));
		// With BNoTM true the Remove cell is hidden; otherwise the Replace and figure-count cells
		// are hidden. HorizontalResize(1 - Width) shrinks each hidden cell to width 1, e.g. width
		// 40 resizes by -39.
		if (BNoTM)
		{
			Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443190)];
			cell.HorizontalResize(1 - cell.Width);
			cell.Visible = false;
		}
		else
		{
			Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443345)];
			cell.HorizontalResize(1 - cell.Width);
			cell.Visible = false;
			cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443380)];
			cell.HorizontalResize(1 - cell.Width);
			cell.Visible = false;
		}

		// The timer is made here rather than in InitializeComponent, so RunRedraw and OnScroll
		// check it for null.
		this.MScrollTimer = new System.Windows.Forms.Timer();
		this.MScrollTimer.Tick += this.MScrollTimer_Tick;
		// With MIScroll at 0 this only sets the starting button states: left is disabled, right
		// too if the end cell is already shown, then the first guard returns.
		this.CorrectScroll(false);
	}


	/// <summary>
	/// 親コントロールに配置されているか
	/// </summary>
	/// <returns>配置されている場合は true</returns>
	public bool IsAttached()
	{
		return this.Parent != null;
	}


	/// <summary>
	/// 図形オブジェクトのプロパティを読み込む
	/// </summary>
	public void Reset()
	{
		try
		{
			// Raised for the whole reset so the cell writes below do not trigger ExecAlign or a
			// Redraw notification.
			this.MBCancel = true;

			// Any layout other than Center or Right is coerced to Left on the project itself, so
			// the switch below always finds a matching case.
			if (Controller.GetProject().Layout != Project.PaperLayout.Center && Controller.GetProject().Layout != Project.PaperLayout.Right)
			{
				Controller.GetProject().Layout = Project.PaperLayout.Left;
			}

			Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443436)];
			switch (Controller.GetProject().Layout)
			{
				case Project.PaperLayout.Left: cell.Value = (int)Project.PaperLayout.Left; break;
				case Project.PaperLayout.Center: cell.Value = (int)Project.PaperLayout.Center; break;
				case Project.PaperLayout.Right: cell.Value = (int)Project.PaperLayout.Right; break;
			}
			// The orientation cell and MBMirI are reset to false together so OnCellValidated
			// refills the cell with the same value.
			this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443289)].Value = false;
			this.MBMirI = false;

			// Figure count is only reset when its cell is in use; 0 in the cell corresponds to
			// MBMirN true, the same mapping SetFlipState uses.
			if (this.BNoSymmtric)
			{
				this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443380)].Value = 0;
				this.MBMirN = true;
			}
		}
		finally
		{
			// The flag is cleared in finally so a failed cell write cannot leave the value-change
			// handler switched off.
			this.MBCancel = false;
		}
	}


	/// <summary>
	/// パネルを有効にする
	/// </summary>
	public void Activate()
	{
		this.NotifyFlipChanged(false);
	}


	/// <summary>
	/// 部分要素のズーム率を取得する
	/// </summary>
	/// <returns>ズーム率</returns>
	public float GetLevel()
	{
		// OnScroll divides the grid's scroll value by this zoom, so MIScroll is kept in unzoomed
		// units.
		return this.cell_iaarrange.ZoomFactor;
	}


	/// <summary>
	/// 部分要素のズーム率を設定する
	/// </summary>
	/// <param name="value">ズーム率</param>
	public void SetLevel(float value)
	{
		this.cell_iaarrange.ZoomFactor = value;
	}


	/// <summary>
	/// スクロール後の描き換え
	/// </summary>
	public void RunRedraw()
	{
		// The button refresh runs on the timer's next tick rather than at once; the null check
		// covers a control built with the parameterless constructor.
		if (this.MScrollTimer != null)
		{
			this.MScrollTimer.Interval = 1;
			this.MScrollTimer.Start();
		}
	}


	/// <summary>
	/// 配置のボタンを押したときの処理
	/// </summary>
	/// <param name="Value">配置の値</param>
	public void ApplyMode(Project.PaperLayout Value)
	{
		try
		{
			// The cell is written under MBCancel so the value-change handler does not call
			// ExecAlign a second time; ExecAlign is called directly below instead.
			this.MBCancel = true;
			Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443436)];

			switch (Value)
			{
				case Project.PaperLayout.Left: cell.Value = (int)Project.PaperLayout.Left; break;
				case Project.PaperLayout.Center: cell.Value = (int)Project.PaperLayout.Center; break;
				case Project.PaperLayout.Right: cell.Value = (int)Project.PaperLayout.Right; break;
				// A value outside Left, Center and Right leaves the cell and project unchanged;
				// the finally block still clears the flag.
				default: return;
			}

			this.ExecAlign(Value);
		}
		finally
		{
			this.MBCancel = false;
		}
	}


	/// <summary>
	/// 配置の変更
	/// </summary>
	/// <param name="Value">配置</param>
	private void ExecAlign(Project.PaperLayout Value)
	{
		// The project layout is set before the Redraw notification so the redraw sees the new
		// value.
		this.Controller.GetProject().Layout = Value;
		this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Redraw));
	}


	/// <summary>
	/// セルの値が更新されたとき
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">イベントデータ</param>
	private void OnCellEditedFormattedValueChanged(object sender, CellEditedFormattedValueChangedEventArgs e)
	{
		// Only the single row 0 carries cells that this handler acts on.
		if (e.RowIndex != 0) { return; }

		if (e.CellName == StringResourceLoader.LookupString(-622443436))	// 配置
		{
			// Each branch returns if a write made by this class is in progress, then raises the
			// flag itself so cell writes made while the controller handles the notification are
			// not turned back into new notifications.
			if (this.MBCancel) { return; }
			try
			{
				this.MBCancel = true;
				Cell cell = this.cell_iaarrange[0, e.CellName];
				object value = cell.EditedFormattedValue;
				if (value != null)
				{
					// The edited value is unboxed as int; e.g. choosing Center gives (int)Center
					// and calls ExecAlign(Center), while a value matching none of the three
					// layouts is ignored.
					switch ((int)value)
					{
						case (int)Project.PaperLayout.Left: this.ExecAlign(Project.PaperLayout.Left); break;
						case (int)Project.PaperLayout.Center: this.ExecAlign(Project.PaperLayout.Center); break;
						case (int)Project.PaperLayout.Right: this.ExecAlign(Project.PaperLayout.Right); break;
					}
				}
			}
			finally
			{
				this.MBCancel = false;
			}
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443289))		// 向き
		{
			if (this.MBCancel) { return; }
			try
			{
				this.MBCancel = true;
				Cell cell = this.cell_iaarrange[0, e.CellName];
				object value = cell.EditedFormattedValue;
				if (value != null)
				{
					// The edited value is unboxed as bool and stored before the Redraw
					// notification, so GetCheckedState already returns it when the controller
					// reacts.
					this.MBMirI = (bool)value;
					this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Redraw));
				}
			}
			finally
			{
				this.MBCancel = false;
			}
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443380))		// 図形数
		{
			// Figure-count edits are ignored when that cell was hidden in the constructor.
			if (this.MBCancel || !this.BNoSymmtric) { return; }
			try
			{
				this.MBCancel = true;
				Cell cell = this.cell_iaarrange[0, e.CellName];
				object value = cell.EditedFormattedValue;
				if (value != null)
				{
					// Cell value 0 means true and any other value false; e.g. 1 sets MBMirN to
					// false and then sends Symmetry.
					this.MBMirN = (int)value == 0;
					this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Symmetry));
				}
			}
			finally
			{
				this.MBCancel = false;
			}
		}
	}


	/// <summary>
	/// コントロールパネルのセルを編集するとき
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">セルの情報</param>
	private void OnCellValidated(object sender, CellEventArgs e)
	{
		// After validation, a cell left with a null value is refilled from the current state:
		// layout from the project, orientation from MBMirI, figure count from MBMirN with true
		// written as 0 and false as 1.
		if(e.RowIndex != 0) { return; }

		if (e.CellName == StringResourceLoader.LookupString(-622443436))
		{
			Cell cell = this.cell_iaarrange[e.RowIndex, e.CellIndex];
			object value = cell.Value;
			if (value == null)
			{
				switch (this.Controller.GetProject().Layout)
				{
					case Project.PaperLayout.Left: cell.Value = (int)Project.PaperLayout.Left; break;
					case Project.PaperLayout.Center: cell.Value = (int)Project.PaperLayout.Center; break;
					case Project.PaperLayout.Right: cell.Value = (int)Project.PaperLayout.Right; break;
				}
			}
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443289))
		{
			Cell cell = this.cell_iaarrange[e.RowIndex, e.CellIndex];
			object value = cell.Value;
			if (value == null)
			{
				cell.Value = this.MBMirI;
			}
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443380))
		{
			if (!this.BNoSymmtric) { return; }
			Cell cell = this.cell_iaarrange[e.RowIndex, e.CellIndex];
			object value = cell.Value;
			if (value == null)
			{
				cell.Value = (this.MBMirN ? 0 : 1);
			}
		}
	}


	/// <summary>
	/// セルのボタンを押したとき
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">セルの情報</param>
	private void OnCellContentClick(object sender, CellEventArgs e)
	{
		// The cell is looked up before the row check; clicks on disabled cells send nothing.
		Cell cell = this.cell_iaarrange[e.RowIndex, e.CellIndex];
		if (!cell.Enabled || e.RowIndex != 0) { return; }

		if (e.CellName == StringResourceLoader.LookupString(-622443266))
		{
			this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Add));
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443345))
		{
			this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Replace));
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622443190))
		{
			this.Controller.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Remove));
		}
	}


	/// <summary>
	/// 項目が有効かどうか
	/// </summary>
	/// <param name="Item">項目</param>
	/// <returns>有効な場合は true</returns>
	public bool IsEnabledFor(SelectionEventArgs2.ItemInfo Item)
	{
		// Redraw is always enabled; Remove and Replace both report the Replace cell's state, and
		// any item not listed reports false.
		switch (Item)
		{
			case SelectionEventArgs2.ItemInfo.Redraw:
				return true;
			case SelectionEventArgs2.ItemInfo.Add:
				return this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443266)].Enabled;
			case SelectionEventArgs2.ItemInfo.Remove:
			case SelectionEventArgs2.ItemInfo.Replace:
				return this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443345)].Enabled;
			case SelectionEventArgs2.ItemInfo.Symmetry:
				return this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443380)].Enabled;
			default:
				return false;
		}
	}


	/// <summary>
	/// 項目の有効・無効を設定する
	/// </summary>
	/// <param name="Item">項目</param>
	/// <param name="Enabled">有効にする場合は true</param>
	public void SetEnabledFor(SelectionEventArgs2.ItemInfo Item, bool Enabled)
	{
		// Items without a case here, such as Redraw, are ignored.
		switch (Item)
		{
			case SelectionEventArgs2.ItemInfo.Add:
				this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443266)].Enabled = Enabled;
				break;
			case SelectionEventArgs2.ItemInfo.Remove:
				this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443190)].Enabled = Enabled;
				// Setting Remove also changes the Replace cell, as setting Replace does.
				goto case SelectionEventArgs2.ItemInfo.Replace;
			case SelectionEventArgs2.ItemInfo.Replace:
				this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443345)].Enabled = Enabled;
				break;
			case SelectionEventArgs2.ItemInfo.Symmetry:
				this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443380)].Enabled = Enabled;
				break;
		}
	}


	/// <summary>
	/// 向きの値を取得する
	/// </summary>
	/// <returns>向きの値</returns>
	public bool GetCheckedState()
	{
		return this.MBMirI;
	}


	/// <summary>
	/// 図形数の状態を取得する
	/// </summary>
	/// <returns>図形数の状態</returns>
	public bool GetFlipState()
	{
		return this.MBMirN;
	}


	/// <summary>
	/// 図形数の状態を設定する
	/// </summary>
	/// <param name="Value">図形数の状態</param>
	public void SetFlipState(bool Value)
	{
		// The cell and MBMirN are updated together under MBCancel, so setting the state from code
		// sends no Symmetry notification.
		try
		{
			this.MBCancel = true;
			Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622443380)];
			cell.Value = Value ? 0 : 1;
			this.MBMirN = Value;
		}
		finally
		{
			this.MBCancel = false;
		}
	}


	/// <summary>
	/// 図形数の状態が変わったとき
	/// </summary>
	/// <param name="Value">図形数の状態</param>
	public void NotifyFlipChanged(bool Value)
	{
	}


	/// <summary>
	/// セルの編集が終了したとき
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnCellEndEdit(object sender, CellEndEditEventArgs e)
	{
	}


	/// <summary>
	/// コントロールパネルのスクロールバーを動かしたときの処理
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">イベントデータ</param>
	/// <remarks>左端と右端のボタンを押したときの処理は Scroll イベントでなく Click イベントで行う</remarks>
	private void OnScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
	{
		// Only horizontal scrolling is tracked; e.g. NewValue 300 at zoom 1.5 gives MIScroll 200,
		// with the int cast dropping any fraction.
		if (e.ScrollOrientation == System.Windows.Forms.ScrollOrientation.HorizontalScroll)
		{
			this.MIScroll = (int)(e.NewValue / this.cell_iaarrange.ZoomFactor);

			if (this.MScrollTimer != null)
			{
				this.MScrollTimer.Interval = 1;
				this.MScrollTimer.Start();
			}
		}
	}

	/// <summary>
	/// スクロール位置を移す
	/// </summary>
	/// <param name="Right">右へ送る場合は true</param>
	private void CorrectScroll(bool Right)
	{
		// Button states at either end are set first; the method then returns without moving when
		// the view is already at the end in the requested direction.
		if (this.MIScroll <= 0)
		{
			this.ButtonMoveL.Enabled = false;
		}

		// The cell looked up with -622445927 marks the right end: while it is displayed, the right
		// button is disabled and moving right stops.
		Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622445927)];
		if (cell.Displayed) { this.ButtonMoveR.Enabled = false; }

		if (!Right && this.MIScroll <= 0) { return; }
		if (Right && cell.Displayed) { return; }

		string StrName = null;
		// Visible ScrollStart cells are scanned in order; moving right takes the first whose Left
		// is past MIScroll, moving left keeps the last whose Left is before it. E.g. Lefts 0, 80,
		// 160 with MIScroll 80 give 160 to the right and 0 to the left.
		for (int i = 0; i < PageNavigatorControl2.ScrollStart.Length; ++i)
		{
			cell = this.cell_iaarrange[0, PageNavigatorControl2.ScrollStart[i]];
			if (cell.Visible)
			{
				if (Right)
				{
					if (cell.Left <= this.MIScroll) { continue; }
					StrName = PageNavigatorControl2.ScrollStart[i];
					break;
				}
				else
				{
					if (cell.Left >= this.MIScroll) { break; }
					StrName = PageNavigatorControl2.ScrollStart[i];
				}
			}
		}
		// No candidate in that direction leaves the view unchanged.
		if (StrName == null) { return; }

		this.cell_iaarrange.FirstDisplayedCellPosition = new CellPosition(0, StrName);
	}


	/// <summary>
	/// 左移動ボタンを押したときの処理
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">イベントデータ</param>
	private void OnButtonMoveL(object sender, EventArgs e)
	{
		this.CorrectScroll(false);
	}


	/// <summary>
	/// 右移動ボタンを押したときの処理
	/// </summary>
	/// <param name="sender">このクラスのインスタンス</param>
	/// <param name="e">イベントデータ</param>
	private void OnButtonMoveR(object sender, EventArgs e)
	{
		this.CorrectScroll(true);
	}


	/// <summary>
	/// 各リソースの開放処理
	/// </summary>
	/// <param name="Disposing">マネージリソースを解放する場合は true</param>
	protected override void Dispose(bool Disposing)
	{
		if (Disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(Disposing);
	}
#endregion


#region パネルのコントロール
	/// <summary>
	/// フォームの初期化
	/// </summary>
	private void InitializeComponent()
	{
		this.ButtonMoveR = new System.Windows.Forms.Button();
		this.ButtonMoveL = new System.Windows.Forms.Button();
		this.cell_iaarrange = new WheelForwardingMultiRow();
		this.template_iaarrange = new FilterRowTemplate();
		this.SuspendLayout();
		// 
		// ButtonMoveR
		// 
		this.ButtonMoveR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.ButtonMoveR.ImageIndex = 1;
		this.ButtonMoveR.Location = new System.Drawing.Point(1003, 24);
		this.ButtonMoveR.Name = StringResourceLoader.LookupString(-622446008);
		this.ButtonMoveR.Size = new System.Drawing.Size(19, 23);
		this.ButtonMoveR.TabIndex = 0;
		this.ButtonMoveR.UseVisualStyleBackColor = true;
		this.ButtonMoveR.Click += new System.EventHandler(this.OnButtonMoveR);
		// 
		// ButtonMoveL
		// 
		this.ButtonMoveL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.ButtonMoveL.ImageIndex = 1;
		this.ButtonMoveL.Location = new System.Drawing.Point(3, 24);
		this.ButtonMoveL.Name = StringResourceLoader.LookupString(-622445990);
		this.ButtonMoveL.Size = new System.Drawing.Size(19, 23);
		this.ButtonMoveL.TabIndex = 2;
		this.ButtonMoveL.UseVisualStyleBackColor = true;
		this.ButtonMoveL.Click += new System.EventHandler(this.OnButtonMoveL);
		// 
		// cell_iaarrange
		// 
		this.cell_iaarrange.AllowUserToZoom = false;
		this.cell_iaarrange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.cell_iaarrange.BackColor = System.Drawing.SystemColors.Control;
		this.cell_iaarrange.Location = new System.Drawing.Point(28, 0);
		this.cell_iaarrange.Name = StringResourceLoader.LookupString(-622451303);
		this.cell_iaarrange.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.cell_iaarrange.ShowCellToolTips = false;
		this.cell_iaarrange.ShowEditingIcon = false;
		this.cell_iaarrange.Size = new System.Drawing.Size(969, 50);
		this.cell_iaarrange.TabIndex = 1;
		this.cell_iaarrange.Template = this.template_iaarrange;
		this.cell_iaarrange.Text = StringResourceLoader.LookupString(-622451303);
		this.cell_iaarrange.CellValidated += new System.EventHandler<GrapeCity.Win.MultiRow.CellEventArgs>(OnCellValidated);
		this.cell_iaarrange.CellEndEdit += new System.EventHandler<GrapeCity.Win.MultiRow.CellEndEditEventArgs>(OnCellEndEdit);
		this.cell_iaarrange.Scroll += new System.Windows.Forms.ScrollEventHandler(OnScroll);
		this.cell_iaarrange.CellContentClick += new System.EventHandler<GrapeCity.Win.MultiRow.CellEventArgs>(OnCellContentClick);			
		this.cell_iaarrange.CellEditedFormattedValueChanged += new System.EventHandler<GrapeCity.Win.MultiRow.CellEditedFormattedValueChangedEventArgs>(OnCellEditedFormattedValueChanged);
		// 
		// PageNavigatorControl2
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.ButtonMoveL);
		this.Controls.Add(this.cell_iaarrange);
		this.Controls.Add(this.ButtonMoveR);
		this.Name = StringResourceLoader.LookupString(-622443299);
		this.Size = new System.Drawing.Size(1025, 50);
		this.ResumeLayout(false);
	}


	/// <summary>
	/// スクロール後にボタンの状態を更新する
	/// </summary>
	/// <param name="sender">タイマー</param>
	/// <param name="e">イベントデータ</param>
	private void MScrollTimer_Tick(object sender, EventArgs e)
	{
		// Stopping first makes each Start a single tick; left is enabled only when MIScroll is
		// above 0, and right only while the end cell is not displayed.
		this.MScrollTimer.Stop();
		this.ButtonMoveL.Enabled = this.MIScroll > 0;

		Cell cell = this.cell_iaarrange[0, StringResourceLoader.LookupString(-622445927)];
		this.ButtonMoveR.Enabled = !cell.Displayed;
	}
#endregion

	/// <summary>
	/// IDisplayState maps Relayout to the deferred button refresh and Present to reloading the
	/// cells from the project.
	/// </summary>
	void IDisplayState.Relayout() { RunRedraw(); }
	void IDisplayState.Present() { Reset(); }
}
