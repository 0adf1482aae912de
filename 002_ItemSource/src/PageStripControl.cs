/*
 * A Windows Forms user control that shows a one-row MultiRow strip of cells between back and
 * forward arrow buttons, which move the horizontal view one visible column at a time. Arrow clicks
 * go through ScrollCells, which picks a column from the static name list relative to scrollLeft,
 * makes it the first displayed cell and stores its left edge. User scrolling updates scrollLeft in
 * OnScroll instead. Both paths start a one-millisecond timer whose tick recomputes both arrow
 * states on a later message-loop pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;


internal sealed class PageStripControl : UserControl, IDisplayState
{
	/// <summary>利用可能な列名</summary>
	static string[] columnNames = new string[] {
		StringResourceLoader.LookupString(-622450880),
		StringResourceLoader.LookupString(-622450764),
		StringResourceLoader.LookupString(-622450803),
		StringResourceLoader.LookupString(-622450718),
		StringResourceLoader.LookupString(-622450693),
		StringResourceLoader.LookupString(-622450736),
		StringResourceLoader.LookupString(-622451159),
		StringResourceLoader.LookupString(-622451138),
		StringResourceLoader.LookupString(-622451177),
		StringResourceLoader.LookupString(-622451092),
		StringResourceLoader.LookupString(-622451131),
		StringResourceLoader.LookupString(-622450837)
	};

	private IContainer components;
	private Button btnForward;
	private WheelForwardingMultiRow multiRow;
	private ItemRowTemplate template;
	private Button btnBack;

	private EditorHost host;

	private QuickFilterPanel panel;

	/// <summary>表示領域の左端</summary>
	int scrollLeft = 0;

	/// <summary>ボタン状態更新用タイマー</summary>
	Timer timer = null;

	public PageStripControl()
	{
		InitializeComponent();
	}

	/// <summary>コンストラクター</summary>
	public PageStripControl(EditorHost host) : this()
	{
		// Must run after InitializeComponent through this(). host must be non-null, because it is
		// dereferenced right away for the button images.
		this.host = host;

		btnBack.ImageList = this.host.cqj.hvq;
		btnBack.ImageIndex = 0;

		btnForward.ImageList = this.host.cqj.hvq;
		btnForward.ImageIndex = 1;

		// MultiRowのスタイルを設定する
		var style = multiRow.DefaultCellStyle;
		// Setting the selection colours to the control's own colours makes a selected cell look
		// unselected.
		style.SelectionBackColor = BackColor;
		style.SelectionForeColor = ForeColor;
		style.ImeMode = ImeMode.Disable;
		multiRow.DefaultCellStyle = style;

		// MultiRowの各種機能を制限する
		multiRow.EditMode = EditMode.EditOnKeystroke;
		multiRow.CurrentCellBorderLine = new Line(LineStyle.None, Color.Empty);
		multiRow.AllowAutoExtend = false;
		multiRow.AllowCellContentFloat = false;
		multiRow.AllowClipboard = false;
		((Control)multiRow).AllowDrop = false;
		multiRow.AllowMouseWheelAutoScrolling = true;
		multiRow.AllowUserToAddRows = false;
		multiRow.AllowUserToDeleteRows = false;
		multiRow.AllowUserToResize = false;
		multiRow.AllowUserToReverseSelect = false;
		multiRow.AllowUserToShiftSelect = false;
		multiRow.AllowUserToZoom = false;

		// 表示領域の左端を設定する
		multiRow.RowCount = 1;
		// Starts the view at the first listed column, which matches scrollLeft being 0.
		multiRow.FirstDisplayedCellPosition =
			new CellPosition(0, StringResourceLoader.LookupString(-622450880));

		// 初期化する
		panel = new QuickFilterPanel(true, this.host, multiRow, this);

		// Only this constructor creates the timer, so the parameterless constructor leaves it
		// null, which is why the scheduling code checks for null.
		timer = new Timer();
		timer.Tick += Timer_Tick;

		// With scrollLeft at 0 this disables the back button, disables the forward button if the
		// last cell is already shown, and then returns without scrolling.
		ScrollCells(false);

		// 初期化とUI表示を行う
		panel.SetColumnsVisible(true);
		panel.ClearItems();

		// コマンドが正常終了したらフォーカスを戻す
		panel.AddChangedHandler(Panel_Changed);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		btnForward = new Button();
		btnBack = new Button();
		multiRow = new WheelForwardingMultiRow();
		template = new ItemRowTemplate();
		SuspendLayout();

		btnForward.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnForward.ImageIndex = 1;
		btnForward.Location = new Point(1003, 24);
		btnForward.Name = StringResourceLoader.LookupString(-622446008);
		btnForward.Size = new Size(19, 23);
		btnForward.TabIndex = 0;
		btnForward.UseVisualStyleBackColor = true;
		btnForward.Click += new EventHandler(BtnForward_Click);

		btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		btnBack.ImageIndex = 1;
		btnBack.Location = new Point(3, 24);
		btnBack.Name = StringResourceLoader.LookupString(-622445990);
		btnBack.Size = new Size(19, 23);
		btnBack.TabIndex = 2;
		btnBack.UseVisualStyleBackColor = true;
		btnBack.Click += new EventHandler(BtnBack_Click);

		multiRow.AllowUserToZoom = false;
		multiRow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		multiRow.BackColor = SystemColors.Control;
		multiRow.Location = new Point(28, 0);
		multiRow.Name = StringResourceLoader.LookupString(-622451303);
		multiRow.ScrollBars = ScrollBars.None;
		multiRow.ShowCellToolTips = false;
		multiRow.ShowEditingIcon = false;
		multiRow.Size = new Size(969, 50);
		multiRow.TabIndex = 1;
		multiRow.Template = template;
		multiRow.Text = StringResourceLoader.LookupString(-622451303);
		multiRow.CellEndEdit += new EventHandler<CellEndEditEventArgs>(OnCellEndEdit);
		multiRow.Scroll += new ScrollEventHandler(OnScroll);
		multiRow.CellContentClick += new EventHandler<CellEventArgs>(OnCellContentClick);
		multiRow.CellEditedFormattedValueChanged += new EventHandler<CellEditedFormattedValueChangedEventArgs>(OnCellEditedFormattedValueChanged);

		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(btnBack);
		Controls.Add(multiRow);
		Controls.Add(btnForward);
		Name = StringResourceLoader.LookupString(-622446098);
		Size = new Size(1025, 50);
		ResumeLayout(false);
	}

	/// <summary>Visible値を返す</summary>
	// Property
	public bool IsShown
	{
		// Reports whether the control is attached to a parent, not its Visible flag.
		get { return Parent != null; }
	}

	/// <summary>表示を更新する</summary>
	// Control operation
	public void RefreshView()
	{
		panel.Refresh();
	}

	/// <summary>UIを初期化する</summary>
	public void Activate()
	{
		CheckAll(false);
		panel.ClearItems();
	}

	/// <summary>拡大率を取得する</summary>
	public float GetLevel()
	{
		return multiRow.ZoomFactor;
	}

	/// <summary>拡大率を設定する</summary>
	public void SetLevel(float value)
	{
		multiRow.ZoomFactor = value;
	}

	/// <summary>スクロールボタンの状態更新を予約する</summary>
	public void ScheduleButtonUpdate()
	{
		if (timer != null)
		{
			// The timer acts as a one-shot because Timer_Tick stops it. Repeated calls before the
			// tick still produce a single update.
			timer.Interval = 1;
			timer.Start();
		}
	}

	/// <summary>変更された入力値の書式設定の結果、セル値が変更されたときに発生するイベント</summary>
	// Events
	private void OnCellEditedFormattedValueChanged(object sender, CellEditedFormattedValueChangedEventArgs e)
	{
	}

	/// <summary>ユーザーがセルをクリックしたときに発生する</summary>
	private void OnCellContentClick(object sender, CellEventArgs e)
	{
	}

	/// <summary>コマンド実行可能か判定する</summary>
	public bool IsEnabledFor(SelectionEventArgs2.ItemInfo item)
	{
		return false;
	}

	/// <summary>自コントロールを使うコマンドが開始した時、発生したイベント</summary>
	public void SetEnabledFor(SelectionEventArgs2.ItemInfo item, bool enabled)
	{
	}

	/// <summary>SnapとOrthoとChainとPolarとObjSnapとIntervalを一斉チェックする</summary>
	public void CheckAll(bool value)
	{
	}

	/// <summary>セルの値が確定したときに発生する</summary>
	/// <param name="sender">イベントを発生させたオブジェクト</param>
	/// <param name="e">イベントのデータを格納しているオブジェクト</param>
	private void OnCellEndEdit(object sender, CellEndEditEventArgs e)
	{
	}

	/// <summary>スクロール操作がバーの操作、キーの操作、またはマウス ホイールの操作によって行われ、 オフセットが変更された後に発生します。 オフセットはプログラムによって変更されても発生しません</summary>
	private void OnScroll(object sender, ScrollEventArgs e)
	{
		// 横方向スクロール
		if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
		{
			// Converts the zoomed offset to unzoomed units; for example, NewValue 300 at
			// ZoomFactor 1.5 gives 200.
			scrollLeft = (int)(e.NewValue / multiRow.ZoomFactor);

			// タイマー開始
			if (timer != null)
			{
				timer.Interval = 1;
				timer.Start();
			}
		}
	}

	/// <summary>矢印ボタンのクリックを契機に、セルを表示するか設定する</summary>
	/// <param name="forward">true:右へスクロール</param>
	private void ScrollCells(bool forward)
	{
		// 左端に戻せないときは何もしない
		if (scrollLeft <= 0)
		{
			// This branch and the one below only disable buttons. Re-enabling is left to
			// Timer_Tick.
			btnBack.Enabled = false;
		}

		// 右端のセルを表示している場合は何もしない
		var cellClose = multiRow[0, StringResourceLoader.LookupString(-622445927)];
		if (cellClose.Displayed)
		{
			btnForward.Enabled = false;
		}

		// スクロールの左端を取得する
		if ((!forward && (scrollLeft <= 0)))
		{
			// 左スクロール且つ、表示が左端の場合
			return;
		}
		else if ((forward && cellClose.Displayed))
		{
			// 右スクロール且つ、全部表示している場合
			return;
		}

		// 表示セルの左端を取得する
		string rangedCellName = null;
		// Forward picks the first visible column whose Left exceeds scrollLeft. Back picks the
		// last visible column whose Left is below it. With lefts 0, 80, 160 and scrollLeft 80,
		// forward picks 160 and back picks 0.
		foreach (string name in columnNames)
		{
			var cell = multiRow[0, name];
			if (cell.Visible)
			{
				if (forward)
				{
					// 只今のセル位置以下のセルを対象にする
					if (cell.Left > scrollLeft)
					{
						rangedCellName = name;
						break;
					}
				}
				else
				{
					// 只今のセル位置以上のセルを対象にする
					if (cell.Left >= scrollLeft)
					{
						break;
					}
					else
					{
						rangedCellName = name;
					}
				}
			}
		}

		// セル位置を変更できないとき／現在表示しているセル左端のとき
		if (rangedCellName == null)
		{
			// No visible column qualifies, so the view and scrollLeft stay unchanged.
			return;
		}

		// 表示領域の左端とする
		multiRow.FirstDisplayedCellPosition =
			new CellPosition(0, rangedCellName);
		// Stores the unzoomed Left so forward and back steps compare in the same units as
		// OnScroll.
		scrollLeft = multiRow[0, rangedCellName].Left;
		ScheduleButtonUpdate();
	}

	/// <summary>左端スクロール矢印ボタンをクリックしたときに発生する</summary>
	private void BtnBack_Click(object sender, EventArgs e)
	{
		ScrollCells(false);
	}

	/// <summary>右端スクロール矢印ボタンをクリックしたときに発生する</summary>
	private void BtnForward_Click(object sender, EventArgs e)
	{
		ScrollCells(true);
	}

	/// <summary>表示領域があふれているので、スクロールボタンを使えるようにする</summary>
	private void Timer_Tick(object sender, EventArgs e)
	{
		// Stopping first makes each scheduled update run exactly once.
		timer.Stop();

		// UIの活性/非活性を設定する
		btnBack.Enabled = scrollLeft > 0;
		var cell = multiRow[0, StringResourceLoader.LookupString(-622445927)];
		// The forward arrow stays usable until the rightmost cell is on screen.
		btnForward.Enabled = !cell.Displayed;
	}

	/// <summary>Modebarを閉じる</summary>
	private void Panel_Changed(object sender, EventArgs e)
	{
		// Runs for every change the panel reports, through the handler registered in the
		// constructor.
		host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.OSModeBar));
	}

	/// <summary>
	/// Relayout only defers the arrow-state refresh, and Present refreshes the panel, so neither
	/// one touches scrollLeft.
	/// </summary>
	void IDisplayState.Relayout() { ScheduleButtonUpdate(); }
	void IDisplayState.Present() { RefreshView(); }
}
