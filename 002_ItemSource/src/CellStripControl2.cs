/*
 * Provides a one-row MultiRow strip for entering a placement angle, a size ratio and a size
 * addition, plus two on/off cells, and keeps the entered values in fields that the host reads. A
 * cell edit first passes through ValidateCellValue, which restores the stored value on null,
 * unparseable or out-of-range input. OnCellEndEdit then stores the value and notifies the host
 * through crt. ResetValues and RefreshCellValues fill the combo lists from the host project's
 * Angles, Scales and Rotations lists, and they set updating, which OnCellEndEdit checks before
 * storing anything. The prev and next buttons step the grid by whole cells through ScrollToCell,
 * and a one-shot timer refreshes their enabled states after a scroll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GrapeCity.Win.MultiRow;


// CellStripControl2 クラスのファイル (CellStripControl2.cs) です。

//-----<クラスの宣言>-----

// 数値入力用のコントロールのクラスです。
sealed partial class CellStripControl2 : UserControl, IDisplayState
{
	/// <summary>
	/// Supplies the image list, the project value lists and the crt notification; it stays null
	/// when the parameterless constructor is used.
	/// </summary>
	private EditorHost host;
	private bool showLockCell;
	/// <summary>
	/// Set while this control writes cells itself; OnCellEndEdit returns at once while it is true.
	/// </summary>
	private bool updating;
	private decimal placementAngle;										// 配置角度のコンボボックスの値
	private decimal sizeRatio;											// サイズ倍率のコンボボックスの値
	private decimal sizeAddition;										// サイズ追加のコンボボックスの値
	/// <summary>
	/// Horizontal scroll position divided by the zoom factor; ScrollToCell compares it with cell
	/// Left values.
	/// </summary>
	private int scrollOffset;
	/// <summary>
	/// One-shot timer, created only by the host constructor; its Tick refreshes the button states.
	/// </summary>
	private Timer scrollTimer;

	/// <summary>
	/// Cells that ScrollToCell may bring to the left edge, searched in this order; the last three
	/// are the cells the constructor hides.
	/// </summary>
	private	static	string[]	cellNames										// CGRID のセルの名前
								=	new string []								// =====
	{
		StringResourceLoader.LookupString(-622446841),
		StringResourceLoader.LookupString(-622446605),
		StringResourceLoader.LookupString(-622446652),
		StringResourceLoader.LookupString(-622446629),
		StringResourceLoader.LookupString(-622446667),
		StringResourceLoader.LookupString(-622446822),
		StringResourceLoader.LookupString(-622446727),
		StringResourceLoader.LookupString(-622446764),
	};																	// -----CGRID のセルの名前-----

//-----<内部変数>-----

	private IContainer components;
	private Button nextButton;
	private WheelForwardingMultiRow grid;
	private ItemRowTemplate2 template;
	private Button prevButton;
	private bool isLocked = false;
	private bool isEditing = false;

//-----<コントロールのメソッド>-----

	public CellStripControl2()
	{
		InitializeComponent();
	}

	// コンポーネントを初期化します。
	public CellStripControl2( EditorHost host, bool showLockCell ) : this()
	{
		// Requires a non-null host, because the image list setup below and the needle cell both
		// read it.
		this.host = host;
		this.showLockCell = showLockCell;

		// イメージリストの設定
		prevButton.ImageList = this.host.cqj.hvq;
		prevButton.ImageIndex = 0;									// <
		nextButton.ImageList = this.host.cqj.hvq;
		nextButton.ImageIndex = 1;									// >

		// セルの設定
		var style = grid.DefaultCellStyle;
		// Using the normal colors for selection keeps a selected cell looking unselected, and
		// disabling the IME keeps numeric entry in direct input.
		style.SelectionBackColor = BackColor;
		style.SelectionForeColor = ForeColor;
		style.ImeMode = ImeMode.Disable;
		grid.DefaultCellStyle = style;
		grid.EditMode = GrapeCity.Win.MultiRow.EditMode.EditOnKeystrokeOrShortcutKey;
		grid.CurrentCellBorderLine = new Line(LineStyle.None, Color.Empty);

		// CGRID の設定
		grid.AllowAutoExtend = false;
		grid.AllowCellContentFloat = false;
		grid.AllowClipboard = false;
		grid.AllowDrop = false;
		grid.AllowMouseWheelAutoScrolling = true;
		grid.AllowUserToAddRows = false;
		grid.AllowUserToDeleteRows = false;
		grid.AllowUserToResize = false;
		grid.AllowUserToReverseSelect = false;
		grid.AllowUserToShiftSelect = false;
		grid.AllowUserToZoom = false;
		// The strip is a single row, and every handler reads row 0 only.
		grid.RowCount = 1;
		grid.FirstDisplayedCellPosition = new CellPosition(0, StringResourceLoader.LookupString(-622446841));
		var hiddenCell1 = grid[0, StringResourceLoader.LookupString(-622446822)];
			// Shrinks the cell to width 1 before hiding it; for a cell of width 40 the call
			// resizes by -39.
			hiddenCell1.HorizontalResize(1 - hiddenCell1.Width);
			hiddenCell1.Visible = false;
		var hiddenCell2 = grid[0, StringResourceLoader.LookupString(-622446727)];
			hiddenCell2.HorizontalResize(1 - hiddenCell2.Width);
			hiddenCell2.Visible = false;
		var hiddenCell3 = grid[0, StringResourceLoader.LookupString(-622446764)];
			hiddenCell3.HorizontalResize(1 - hiddenCell3.Width);
			hiddenCell3.Visible = false;
		// The lock cell is shrunk and hidden the same way when the owner asks not to show it.
		if (!this.showLockCell)
		{
		var lockCell = grid[0, StringResourceLoader.LookupString(-622446667)];
			lockCell.HorizontalResize(1 - lockCell.Width);
			lockCell.Visible = false;
		}
		var needleCell = grid[0, StringResourceLoader.LookupString(-622446698)];
			(needleCell as NeedleCell)?.SetGauge(this.host);

		// オートスクロールのタイマー
		scrollTimer = new Timer();
		scrollTimer.Tick += (sender, e) =>									// タイマーが期限切れのときの処理
		{
			// Stopping first makes each Start a single deferred run, so the states are read only
			// after the current event has finished.
			scrollTimer.Stop();
			prevButton.Enabled = scrollOffset > 0;
			var lastCell = grid[0, StringResourceLoader.LookupString(-622445927)];
			nextButton.Enabled = !lastCell.Displayed;
		};
		// With scrollOffset still zero, this call only sets the initial button states and returns
		// before any scrolling.
		ScrollToCell(false);
	}

	// フォームの定義サブルーチン Designer 用です。
	private void InitializeComponent()
	{
		this.nextButton = new Button();
		this.prevButton = new Button();
		this.grid = new WheelForwardingMultiRow();
		this.template = new ItemRowTemplate2();
		this.SuspendLayout();
		//
		// nextButton
		//
		this.nextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.nextButton.ImageIndex = 1;
		this.nextButton.Location = new System.Drawing.Point(1003, 24);
		this.nextButton.Name = StringResourceLoader.LookupString(-622446008);
		this.nextButton.Size = new System.Drawing.Size(19, 23);
		this.nextButton.TabIndex = 0;
		this.nextButton.UseVisualStyleBackColor = true;
		this.nextButton.Click += this.OnNextButtonClick;
		//
		// prevButton
		//
		this.prevButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.prevButton.ImageIndex = 1;
		this.prevButton.Location = new System.Drawing.Point(3, 24);
		this.prevButton.Name = StringResourceLoader.LookupString(-622445990);
		this.prevButton.Size = new System.Drawing.Size(19, 23);
		this.prevButton.TabIndex = 2;
		this.prevButton.UseVisualStyleBackColor = true;
		this.prevButton.Click += this.OnPrevButtonClick;

		//
		// grid
		//
		this.grid.AllowUserToZoom = false;
		this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.grid.BackColor = SystemColors.Control;
		this.grid.Location = new System.Drawing.Point(28, 0);
		this.grid.Name = StringResourceLoader.LookupString(-622451303);
		this.grid.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.grid.ShowCellToolTips = false;
		this.grid.ShowEditingIcon = false;
		this.grid.Size = new System.Drawing.Size(969, 50);
		this.grid.TabIndex = 1;
		this.grid.Template = this.template;
		this.grid.Text = StringResourceLoader.LookupString(-622451303);
		this.grid.CellValidated += new System.EventHandler<CellEventArgs>(this.ValidateCellValue);
		this.grid.CellEndEdit += new System.EventHandler<CellEndEditEventArgs>(this.OnCellEndEdit);
		this.grid.Scroll += new ScrollEventHandler(this.OnGridScroll);
		this.grid.CellContentClick += new System.EventHandler<CellEventArgs>(this.OnCellContentClick);
		this.grid.CellEditedFormattedValueChanged += new System.EventHandler<CellEditedFormattedValueChangedEventArgs>(this.ValidateCellValue);
		//
		// CellStripControl2
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.prevButton);
		this.Controls.Add(this.grid);
		this.Controls.Add(this.nextButton);
		this.Name = StringResourceLoader.LookupString(-622447023);
		this.Size = new System.Drawing.Size(1025, 50);
		this.ResumeLayout(false);
	}


	// 親コントロールに配置されているかどうかを返します。
	public bool IsAttached()
	{
		return	Parent != null;
	}


	// 値の初期化サブルーチン
	public void ResetValues()
	{
		try
		{
			// Each combo gets its default entry first and then the project list; if a cell is not
			// a ComboBoxCell its list is skipped, but the stored field is still reset.
			updating = true;
			var editCell = grid[0, StringResourceLoader.LookupString(-622446841)];
				editCell.Value = false;
				SetEditing(false);
			var lockCell = grid[0, StringResourceLoader.LookupString(-622446667)];
				lockCell.Value = false;
				SetLocked(false);
			var angleCell = grid[0, StringResourceLoader.LookupString(-622447058)];
			var angleCombo = angleCell as ComboBoxCell;
			if (angleCombo != null)
			{
				angleCombo.Items.Clear();
				angleCombo.Items.Add(new decimal(0));
				foreach (var value in host.GetProject().Angles)
				angleCombo.Items.Add(value);
				angleCombo.Value = new decimal(0);
			}
			placementAngle = new decimal(0);
			var needleCell = grid[0, StringResourceLoader.LookupString(-622446698)];
				needleCell.Value = 0.0F;
			var ratioCell = grid[0, StringResourceLoader.LookupString(-622447097)];
			var ratioCombo = ratioCell as ComboBoxCell;
			if (ratioCombo != null)
			{
				ratioCombo.Items.Clear();
				ratioCombo.Items.Add(StringResourceLoader.LookupString(-622447078));
				foreach (var value in host.GetProject().Scales)
				ratioCombo.Items.Add(value);
				ratioCombo.Value = StringResourceLoader.LookupString(-622447078);
			}
			sizeRatio = new decimal(1);
			var additionCell = grid[0, StringResourceLoader.LookupString(-622446997)];
			var additionCombo = additionCell as ComboBoxCell;
			if (additionCombo != null)
			{
				additionCombo.Items.Clear();
				additionCombo.Items.Add(StringResourceLoader.LookupString(-622447040));
				foreach (var value in host.GetProject().Rotations)
				additionCombo.Items.Add(value);
				additionCombo.Value = StringResourceLoader.LookupString(-622447040);
			}
			sizeAddition = new decimal(0);
		}
		finally
		{
			updating = false;
		}
	}

	public void Activate()
	{
	}


	// ズーム係数
	public float GetLevel()
	{
		return	grid.ZoomFactor;
	}
	public void SetLevel( float level )
	{
		grid.ZoomFactor = level;
	}


	// ボタンの状態の更新をタイマーで予約します。
	public void RefreshButtons()
	{
		// The timer is null when the parameterless constructor was used, so nothing is scheduled.
		if (scrollTimer == null) return;
		scrollTimer.Interval = 1;
		scrollTimer.Start();
	}

	// CGRID のセルが変化したときの処理
	private void ValidateCellValue( object sender, CellEventArgs e )
	{
		// Restores the stored field into the cell when the value is null, unparseable or out of
		// range; it never writes the fields itself and leaves that to OnCellEndEdit.
		if (e.RowIndex == 0)
		{
			if (e.CellName == StringResourceLoader.LookupString(-622446841))
			{
				var c = grid[0, e.CellName];
				var b = c.Value;
				if (b == null)
				{
					// A cleared on/off cell falls back to the current flag.
					c.Value = IsEditing();
				}
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622446667))
			{
				var c = grid[0, e.CellName];
				var b = c.Value;
				if (b == null)
				{
					c.Value = IsLocked();
				}
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622447058))
			{
				var c = grid[0, e.CellName];
				var b = c.Value;
				if (b == null)
				{
					c.Value = placementAngle;
				}
				else
				{
					string	g	=	b.ToString();
					decimal	h;
					// The allowed angle range is -365 to 365 inclusive; for example, 400 or
					// non-numeric text restores placementAngle.
					if (!decimal.TryParse(g, out h) ||
						h < -365 || 365 < h)
					{
						c.Value = placementAngle;
					}
				}
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622447097))
			{
				var c = grid[0, e.CellName];
				var b = c.Value;
				if (b == null)
				{
					c.Value = sizeRatio;
				}
				else
				{
					string	g	=	b.ToString();
					decimal	h;
					if (!decimal.TryParse(g, out h) ||
						h < 0.1M || 9.99999M < h)
					{
						c.Value = sizeRatio;
					}
				}
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622446997))
			{
				var c = grid[0, e.CellName];
				var b = c.Value;
				if (b == null)
				{
					c.Value = sizeAddition;
				}
				else
				{
					string	g	=	b.ToString();
					decimal	h;
					// Uses the same -365 to 365 range as the angle.
					if (!decimal.TryParse(g, out h) ||
						h < -365 || 365 < h)
					{
						c.Value = sizeAddition;
					}
				}
			}
		}
	}

	// CGRID のセルの内容がクリックされたときの処理
	private void OnCellContentClick( object sender, CellEventArgs e )
	{
		// The mirror and copy check boxes take effect at once; the running tool redraws its preview.
		if (e.RowIndex != 0) return;
		var c = grid[0, e.CellName];
		// Only the two on/off cells update a flag and notify the host; a click on any other cell
		// returns without a notification.
		if (e.CellName == StringResourceLoader.LookupString(-622446841))
		{
			// A non-bool value counts as false.
			SetEditing(c.Value is bool && (bool)c.Value);
		}
		else if (e.CellName == StringResourceLoader.LookupString(-622446667))
		{
			SetLocked(c.Value is bool && (bool)c.Value);
		}
		else return;
		host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.図形更新));
	}

	// 指定した属性の値を得る関数です。
	public bool IsEnabledFor( SelectionEventArgs2.ItemInfo info )
	{
		// Angle is always reported as enabled, Reverse follows the lock cell's Enabled state, and
		// every other item reports false.
		switch (info)
		{
		case SelectionEventArgs2.ItemInfo.Angle:
			return	true;

		case SelectionEventArgs2.ItemInfo.Reverse:
			var c = grid[0, StringResourceLoader.LookupString(-622446667)];
			return	c.Enabled;

		default:
			return	false;
		}
	}
	// 指定した属性の値を決める関数です。
	public void SetEnabledFor( SelectionEventArgs2.ItemInfo info, bool enabled )
	{
		// Only Reverse can be set; any other item is ignored.
		switch (info)
		{
		case SelectionEventArgs2.ItemInfo.Reverse:
			var c = grid[0, StringResourceLoader.LookupString(-622446667)];
				c.Enabled = enabled;
			break;
		}
	}


	public bool IsLocked()
	{
		return	isLocked;
	}
	private void SetLocked( bool value )
	{
		isLocked = value;
	}
	public bool IsEditing()
	{
		return	isEditing;
	}
	private void SetEditing( bool value )
	{
		isEditing = value;
	}


	// 配置角度のコンボボックスの値
	public float GetPrimaryValue()
	{
		return	(float)placementAngle;
	}
	// サイズ倍率のコンボボックスの値
	public float GetQuantity()
	{
		return	(float)sizeRatio;
	}
	// サイズ追加のコンボボックスの値
	public float GetSecondaryValue()
	{
		return	(float)sizeAddition;
	}


	// CGRID のセルの値を置き換えます。
	public void RefreshCellValues( bool commit )
	{
		// A value that is not its default is moved to the front of its project list, so the most
		// recent value comes first. For example, Angles [15, 30, 45] with placementAngle 30
		// becomes [30, 15, 45], and the combo then shows 0, 30, 15, 45. A value that is not yet in
		// the list is simply inserted at the front.
		try
		{
			updating = true;
		var c = grid[0, StringResourceLoader.LookupString(-622447058)];
		var c2 = c as ComboBoxCell;
			// A zero angle returns here, so the ratio and addition cells are left as they are; in
			// the same way, a ratio of 1 returns before the addition cell is touched.
			if (placementAngle == 0)
			{
				if (c2 != null) c2.Value = new decimal(0);
			var c3 = grid[0, StringResourceLoader.LookupString(-622446698)];
				c3.Value = 0.0F;
			return;
			}
			host.GetProject().Angles.Remove(placementAngle);
			host.GetProject().Angles.Insert(0, placementAngle);
			if (c2 != null)
			{
				c2.Items.Clear();
				c2.Items.Add(new decimal(0));
				foreach (var value in host.GetProject().Angles)
				c2.Items.Add(value);
				c2.Value = placementAngle;
			}
		var c4 = grid[0, StringResourceLoader.LookupString(-622446698)];
			// The needle cell mirrors the angle as a float.
			c4.Value = (float)placementAngle;
		var d = grid[0, StringResourceLoader.LookupString(-622447097)];
			c2 = d as ComboBoxCell;
			if (sizeRatio == 1)
			{
				if (c2 != null) c2.Value = StringResourceLoader.LookupString(-622447078);
			return;
			}
			host.GetProject().Scales.Remove(sizeRatio);
			host.GetProject().Scales.Insert(0, sizeRatio);
			if (c2 != null)
			{
				c2.Items.Clear();
				c2.Items.Add(StringResourceLoader.LookupString(-622447078));
				foreach (var value in host.GetProject().Scales)
				c2.Items.Add(value);
				c2.Value = sizeRatio;
			}
		var e = grid[0, StringResourceLoader.LookupString(-622446997)];
			c2 = e as ComboBoxCell;
			if (sizeAddition == 0)
			{
				if (c2 != null) c2.Value = StringResourceLoader.LookupString(-622447040);
			}
			else
			{
				host.GetProject().Rotations.Remove(sizeAddition);
				host.GetProject().Rotations.Insert(0, sizeAddition);
				if (c2 != null)
				{
					c2.Items.Clear();
					c2.Items.Add(StringResourceLoader.LookupString(-622447040));
					foreach (var value in host.GetProject().Rotations)
					c2.Items.Add(value);
					c2.Value = sizeAddition;
				}
			}
		}
		finally
		{
			updating = false;
		}
	}

	// CGRID のセルの内容が確定したときの処理
	private void OnCellEndEdit( object sender, CellEndEditEventArgs e )
	{
		if (e.RowIndex == 0)
		{
			if (e.CellName == StringResourceLoader.LookupString(-622447058))
			{
				// Ignores edit ends raised while updating is set; otherwise it stores either the
				// parsed value or the default.
				if (updating) return;
				try
				{
					updating = true;
					var c = grid[0, e.CellName];
					try
					{
						// A null Value throws here, and the catch falls back to the default, just
						// as it does for an unparseable or out-of-range entry.
						string	g	=	c.Value.ToString();
						decimal	h;
						if (decimal.TryParse(g, out h) &&
							-365 <= h && h <= 365)
						{
							placementAngle = h;
						}
						else
						{
							placementAngle = new decimal(0);
						}
					}
					catch
					{
						placementAngle = new decimal(0);
					}
				}
				finally
				{
					updating = false;
				}
				// The host is notified after every stored edit, even when the value did not
				// change.
				host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.図形更新));
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622447097))
			{
				if (updating) return;
				try
				{
					updating = true;
					var c = grid[0, e.CellName];
					try
					{
						string	g	=	c.Value.ToString();
						decimal	h;
						if (decimal.TryParse(g, out h) &&
							0.1M <= h && h <= 9.99999M)
						{
							sizeRatio = h;
						}
						else
						{
							sizeRatio = new decimal(1);
						}
					}
					catch
					{
						sizeRatio = new decimal(1);
					}
					// A ratio of 1 shows the default entry text instead of the number; for
					// example, entering 12 stores 1 and shows that text.
					if (sizeRatio == 1) c.Value = StringResourceLoader.LookupString(-622447078);
				}
				finally
				{
					updating = false;
				}
				host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.図形更新));
			}
			else if (e.CellName == StringResourceLoader.LookupString(-622446997))
			{
				if (updating) return;
				try
				{
					updating = true;
					var c = grid[0, e.CellName];
					try
					{
						string	g	=	c.Value.ToString();
						decimal	h;
						if (decimal.TryParse(g, out h) &&
							-365 <= h && h <= 365)
						{
							sizeAddition = h;
						}
						else
						{
							sizeAddition = new decimal(0);
						}
					}
					catch
					{
						sizeAddition = new decimal(0);
					}
					// A zero addition shows the default entry text in the same way.
					if (sizeAddition == 0) c.Value = StringResourceLoader.LookupString(-622447040);
				}
				finally
				{
					updating = false;
				}
				host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.図形更新));
			}
		}
	}

	// CGRID がスクロールしたときの処理
	private void OnGridScroll( object sender, ScrollEventArgs e )
	{
		if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
		{
			// For example, NewValue 150 at ZoomFactor 1.5 gives 100.
			scrollOffset = (int)(e.NewValue / grid.ZoomFactor);
			if (scrollTimer != null)
			{
				// Defers the button refresh in the same way as RefreshButtons.
				scrollTimer.Interval = 1;
				scrollTimer.Start();
			}
		}
	}
	private void ScrollToCell( bool forward )
	{
		// The buttons are only disabled here; the timer tick that follows the resulting scroll
		// enables them again.
		if (scrollOffset <= 0)
		{
			prevButton.Enabled = false;
		}
		var c = grid[0, StringResourceLoader.LookupString(-622445927)];
		if (c.Displayed)
		{
			nextButton.Enabled = false;
		}
		// Moving backward stops at offset zero, and moving forward stops once the last cell is
		// shown.
		if ((!forward && scrollOffset <= 0) ||
			 (forward && c.Displayed)) return;
		string	b	=	null;
		// Walks the visible cells in cellNames order, treating it as left to right: forward takes
		// the first cell that starts after the offset, and backward takes the last cell that
		// starts before it. With Lefts of 0, 60 and 120 and an offset of 60, forward picks 120 and
		// backward picks 0.
		foreach (string	d in cellNames)
		{
			c = grid[0, d];
			if (c.Visible)
			{
				if (forward)
				{
					if (c.Left > scrollOffset)
					{
						b = d;
						break;
					}
				}
				else
				{
					if (c.Left >= scrollOffset) break;
					b = d;
				}
			}
		}
		// No candidate means the grid is already at that end.
		if (b == null) return;
		grid.FirstDisplayedCellPosition = new CellPosition(0, b);
	}

	// このボタンを押したときの処理
	private void OnPrevButtonClick( object sender, EventArgs e )
	{
		ScrollToCell(false);
	}
	// このボタンを押したときの処理
	private void OnNextButtonClick( object sender, EventArgs e )
	{
		ScrollToCell(true);
	}


	// 後始末するサブルーチン
	protected override void Dispose( bool disposing )
	{
		if (disposing && components != null) components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Relayout only schedules a button refresh, while Present resets every value to its default.
	/// </summary>
	void IDisplayState.Relayout() { RefreshButtons(); }
	void IDisplayState.Present() { ResetValues(); }
}
