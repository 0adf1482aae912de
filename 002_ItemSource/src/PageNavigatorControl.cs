/*
 * Hosts a one-row MultiRow grid whose combo-box cell lets the user pick a page number, with a
 * button on each side that steps the grid's horizontal view. The chosen number is kept in the
 * value field: typed or picked text is parsed into the range 0 to 99,999,999, and 0 means no
 * selection and is shown as a placeholder item. ClearValue and UpdatePageSelection rebuild the
 * combo items from the project's Steps list, and UpdatePageSelection also moves the chosen page to
 * the front of that list. The setting flag is raised around programmatic updates so the edit
 * handlers skip them. Scroll events record the unscaled offset and start a one-millisecond timer
 * whose tick refreshes which buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

internal sealed partial class PageNavigatorControl : UserControl, IDisplayState
{
    #region フィールド

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonJidofuUp;
    private System.Windows.Forms.Button buttonJidofuDown;
    private WheelForwardingMultiRow gcMultiRow;
    private ComboFieldTemplate template;
    private EditorHost parent;
    /// <summary>
    /// Re-entrancy guard shared by ClearValue, UpdatePageSelection and the edit handlers; while
    /// true, OnCellEditedFormattedValueChanged and OnCellEndEdit return at once.
    /// </summary>
    private bool setting;
    /// <summary>
    /// Horizontal scroll offset divided by the zoom factor, so it can be compared with unzoomed
    /// cell Left positions in ResetScroll.
    /// </summary>
    private int scrollPos;
    /// <summary>
    /// Created only by the constructor that takes the editor host; the parameterless constructor
    /// leaves it null, which is why every user checks for null first.
    /// </summary>
    private System.Windows.Forms.Timer timer;

    /// <summary>
    /// Candidate column names that ResetScroll may bring to the left edge; it holds one name, the
    /// same column that the constructor first scrolls to.
    /// </summary>
    private static string[] lefts = new string[] { StringResourceLoader.LookupString(-622446050) };
    /// <summary>
    /// Selected page number, 0 when nothing is selected; written only through SetValue.
    /// </summary>
    private int value;
    #endregion


    #region コンストラクタ
    /// <summary>
    /// Builds the layout alone: no host is stored and no timer is created, so members that call
    /// into the host would fail on an instance made this way.
    /// </summary>
    public PageNavigatorControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PageNavigatorControl(EditorHost parent)
        : this()
    {
        this.parent = parent;

        // ボタンの画像リストの設定
        buttonJidofuUp.ImageList = this.parent.cqj.hvq;
        buttonJidofuUp.ImageIndex = 1;

        buttonJidofuDown.ImageList = this.parent.cqj.hvq;
        buttonJidofuDown.ImageIndex = 0;


        // デフォルトのセルスタイルを設定
        var defStyle = gcMultiRow.DefaultCellStyle;
        // Selection colours match the control's own colours, so the current cell gets no visible
        // highlight; the combo cell is later given a window-coloured selection background instead.
        defStyle.SelectionBackColor = this.BackColor;
        defStyle.SelectionForeColor = this.ForeColor;
        defStyle.ImeMode = ImeMode.Disable;
        gcMultiRow.DefaultCellStyle = defStyle;

        // 編集モードはキー入力またはショートカットキーで開始する
        gcMultiRow.EditMode = GrapeCity.Win.MultiRow.EditMode.EditOnKeystrokeOrShortcutKey;

        // 選択セルの枠線をなしにする
        gcMultiRow.CurrentCellBorderLine = new GrapeCity.Win.MultiRow.Line(GrapeCity.Win.MultiRow.LineStyle.None, Color.Empty);

        // 行数を自動的に広げない
        gcMultiRow.AllowAutoExtend = false;

        // セル内の値の左寄せ・右寄せによる一時的な表示を行わない
        gcMultiRow.AllowCellContentFloat = false;

        // クリップボードを利用してのコピー＆ペーストを許可しない
        gcMultiRow.AllowClipboard = false;

        // データのドラッグ＆ドロップを不可能にする
        gcMultiRow.AllowDrop = false;

        // マウスホイールによるスクロールを行う
        gcMultiRow.AllowMouseWheelAutoScrolling = true;

        // エンドユーザーによる行の追加を許可しない
        gcMultiRow.AllowUserToAddRows = false;

        // エンドユーザーによる行の削除を許可しない
        gcMultiRow.AllowUserToDeleteRows = false;

        // エンドユーザーによるリサイズを許可しない
        gcMultiRow.AllowUserToResize = false;

        // エンドユーザーによるセルの逆順選択を許可しない（Ctrl+クリックやHome/Esc）
        gcMultiRow.AllowUserToReverseSelect = false;

        // エンドユーザーによるセルの範囲選択を許可しない（Shift+クリックやShift+矢印キー）
        gcMultiRow.AllowUserToShiftSelect = false;

        // エンドユーザーによるズームを許可しない
        gcMultiRow.AllowUserToZoom = false;

        // 行数は1固定
        gcMultiRow.RowCount = 1;

        // 1列目をスクロールにより非表示にならないように、初期位置を1列目に設定する
        // これにより以降のカスタム属性値の修正による列の表示／非表示設定も維持される
        gcMultiRow.FirstDisplayedCellPosition = new GrapeCity.Win.MultiRow.CellPosition(0, StringResourceLoader.LookupString(-622446050));

        // 選択セルスタイルは指定のあるセル以外はデフォルトと同じにする
        var cell = gcMultiRow[0, StringResourceLoader.LookupString(-622445967)];
        // The style is read, changed and assigned back as a whole, following the same pattern as
        // the default style above.
        var cellStyle = cell.Style;
        cellStyle.SelectionBackColor = SystemColors.Window;
        cell.Style = cellStyle;


        this.timer = new Timer();
        this.timer.Tick += this.OnScrollEnd;

        // scrollPos is still 0 here, so this call disables the left button, disables the right
        // button if the end column is already displayed, and returns before moving anything.
        ResetScroll(false);

    }

    /// <summary>
    /// コンポーネントを解放します。
    /// </summary>
    /// <param name="disposing">マネージ解放が行われる場合は true</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }
    #endregion

    #region ユーザー メソッド

    /// <summary>
    /// Places the left button at x=3, the grid from x=28 with width 969, and the right button at
    /// x=1003; the grid has no scroll bars, so these buttons and the mouse wheel are the only ways
    /// to scroll it.
    /// </summary>
    void InitializeComponent()
    {
        // ボタンの初期化
        this.buttonJidofuUp = new System.Windows.Forms.Button();
        this.buttonJidofuDown = new System.Windows.Forms.Button();

        // GrapeCity.Win.MultiRow.GcMultiRow の初期化
        this.gcMultiRow = new WheelForwardingMultiRow();
        this.template = new ComboFieldTemplate();
        this.SuspendLayout();

        // 
        // buttonJidofuUp
        // 
        this.buttonJidofuUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonJidofuUp.ImageIndex = 1;
        this.buttonJidofuUp.Location = new System.Drawing.Point(1003, 24);
        this.buttonJidofuUp.Name = StringResourceLoader.LookupString(-622446008);
        this.buttonJidofuUp.Size = new System.Drawing.Size(19, 23);
        this.buttonJidofuUp.TabIndex = 0;
        this.buttonJidofuUp.UseVisualStyleBackColor = true;
        this.buttonJidofuUp.Click += new System.EventHandler(this.OnClickUpscroll);
        // 
        // buttonJidofuDown
        // 
        this.buttonJidofuDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.buttonJidofuDown.ImageIndex = 1;
        this.buttonJidofuDown.Location = new System.Drawing.Point(3, 24);
        this.buttonJidofuDown.Name = StringResourceLoader.LookupString(-622445990);
        this.buttonJidofuDown.Size = new System.Drawing.Size(19, 23);
        this.buttonJidofuDown.TabIndex = 2;
        this.buttonJidofuDown.UseVisualStyleBackColor = true;
        this.buttonJidofuDown.Click += new System.EventHandler(this.OnClickDownScroll);
        // 
        // gcMultiRow
        // 
        this.gcMultiRow.AllowUserToZoom = false;
        this.gcMultiRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.gcMultiRow.BackColor = System.Drawing.SystemColors.Control;
        this.gcMultiRow.Location = new System.Drawing.Point(28, 0);
        this.gcMultiRow.Name = StringResourceLoader.LookupString(-622451303);
        this.gcMultiRow.ScrollBars = System.Windows.Forms.ScrollBars.None;
        this.gcMultiRow.ShowCellToolTips = false;
        this.gcMultiRow.ShowEditingIcon = false;
        this.gcMultiRow.Size = new System.Drawing.Size(969, 50);
        this.gcMultiRow.TabIndex = 1;
        this.gcMultiRow.Template = this.template;
        this.gcMultiRow.Text = StringResourceLoader.LookupString(-622451303);
        this.gcMultiRow.CellValidated += new System.EventHandler<GrapeCity.Win.MultiRow.CellEventArgs>(this.OnCellValidated);
        this.gcMultiRow.CellEndEdit += new System.EventHandler<GrapeCity.Win.MultiRow.CellEndEditEventArgs>(this.OnCellEndEdit);
        this.gcMultiRow.Scroll += new System.Windows.Forms.ScrollEventHandler(OnScroll);
        this.gcMultiRow.CellContentClick += new System.EventHandler<GrapeCity.Win.MultiRow.CellEventArgs>(OnCellContentClick);
        this.gcMultiRow.CellEditedFormattedValueChanged += new System.EventHandler<GrapeCity.Win.MultiRow.CellEditedFormattedValueChangedEventArgs>(this.OnCellEditedFormattedValueChanged);
        // 
        // PageNavigatorControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.buttonJidofuDown);
        this.Controls.Add(this.gcMultiRow);
        this.Controls.Add(this.buttonJidofuUp);
        this.Name = StringResourceLoader.LookupString(-622445907);
        this.Size = new System.Drawing.Size(1025, 50);
        this.ResumeLayout(false);


    }

    public bool IsJidofuHenkounoKahi
    {
        get
        {
            // Checks the WinForms Parent container, not the editor host stored in the parent
            // field.
            return this.Parent != null;
        }
    }

    public void ClearValue()
    {
        // コンボボックスの値を更新するタイミングを止める
        // （ValueChanged時にの値書き戻しを防ぐ）
        try
        {
            // Raised before the items are rebuilt so any edit events the grid raises during these
            // assignments return early instead of reparsing the value.
            this.setting = true;

            GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, StringResourceLoader.LookupString(-622445967)];
            GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell = cell as GrapeCity.Win.MultiRow.ComboBoxCell;
            if (comboBoxCell != null)
            {
                comboBoxCell.Items.Clear();
                comboBoxCell.Items.Add(StringResourceLoader.LookupString(-622445946));
                // The placeholder is always item 0 and the Steps entries follow in list order.
                foreach (int i in parent.GetProject().Steps)
                {
                    comboBoxCell.Items.Add(i);
                }
                // A recent item of 0 means no page was chosen, so the placeholder text is shown
                // instead of a number.
                if (parent.GetProject().discodeKeieikeitaiRecentItem == 0)
                {
                    comboBoxCell.Value = StringResourceLoader.LookupString(-622445946);
                }
                else
                {
                    comboBoxCell.Value = parent.GetProject().discodeKeieikeitaiRecentItem;
                }
            }
            // Copies the recent item into value so GetSelectedPage agrees with what the combo now
            // shows.
            this.SetValue(parent.GetProject().discodeKeieikeitaiRecentItem);
        }
        finally
        {
            this.setting = false;
        }

    }

    public void Activate()
    {
        // Passes false; the reset argument is not read by UpdatePageSelection.
        UpdatePageSelection(false);
    }

    /// <summary>
    /// ズーム率を取得する。
    /// </summary>
    public float GetLevel()
    {
        return gcMultiRow.ZoomFactor;
    }

    /// <summary>
    /// ズーム率を設定する。
    /// </summary>
    public void SetLevel(float value)
    {
        gcMultiRow.ZoomFactor = value;
    }

    /// <summary>
    /// 表示初期化を行う。
    /// </summary>
    public void ResetScroll()
    {
        if (this.timer != null)
        {
            // A one-millisecond tick defers the button-state refresh in OnScrollEnd until the
            // current message has been handled.
            this.timer.Interval = 1;
            this.timer.Start();
        }
    }

    public int GetSelectedPage()
    {
        return this.value;
    }

    /// <summary>
    /// 選択値を履歴の先頭に反映し、コンボボックスの内容を更新する。
    /// </summary>
    public void UpdatePageSelection(bool reset)
    {
        // コンボボックスの値を更新するタイミングを止める
        // （ValueChanged時にの値書き戻しを防ぐ）
        try
        {
            this.setting = true;

            GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, StringResourceLoader.LookupString(-622445967)];
            GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell = cell as GrapeCity.Win.MultiRow.ComboBoxCell;
            // Zero clears the recent item and shows the placeholder without changing the Steps
            // list or rebuilding the items.
            if (this.GetSelectedPage() == 0)
            {
                parent.GetProject().discodeKeieikeitaiRecentItem = 0;
                if (comboBoxCell != null)
                {
                    comboBoxCell.Value = StringResourceLoader.LookupString(-622445946);
                }
                return;
            }

            // Removing and then reinserting at index 0 puts the latest choice first; for example,
            // Steps [5, 9, 12] with 9 selected becomes [9, 5, 12].
            parent.GetProject().Steps.Remove(this.GetSelectedPage());
            parent.GetProject().Steps.Insert(0, this.GetSelectedPage());
            parent.GetProject().discodeKeieikeitaiRecentItem = this.GetSelectedPage();
            if (comboBoxCell != null)
            {
                comboBoxCell.Items.Clear();
                comboBoxCell.Items.Add(StringResourceLoader.LookupString(-622445946));
                foreach (int i in parent.GetProject().Steps)
                {
                    comboBoxCell.Items.Add(i);
                }
                // Items are rebuilt from the reordered list, so the selected page now appears
                // right after the placeholder.
                comboBoxCell.Value = parent.GetProject().discodeKeieikeitaiRecentItem;
            }
        }
        finally
        {
            this.setting = false;
        }
    }
    #endregion

    #region カスタムイベント メソッド

    private void OnClickUpscroll(object sender, EventArgs e)
    {
        this.ResetScroll(true);
    }

    private void OnClickDownScroll(object sender, EventArgs e)
    {
        this.ResetScroll(false);
    }

    /// <summary>
    /// コンボボックスの変更を監視して、行計上継続や値の有効化を行う。
    /// </summary>
    private void OnCellEditedFormattedValueChanged(object sender, GrapeCity.Win.MultiRow.CellEditedFormattedValueChangedEventArgs e)
    {
        // Reacts to the pending text while the user edits, before the value is committed to the
        // cell.
        if (e.RowIndex == 0 && e.CellName == StringResourceLoader.LookupString(-622445967))
        {
            if (setting)
            {
                return;
            }
            try
            {
                this.setting = true;
                GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, e.CellName];
                // EditedFormattedValue is the text being edited, not the committed Value, so value
                // tracks each change as it happens.
                object val = cell.EditedFormattedValue;
                if (val != null)
                {
                    string valText = val.ToString();
                    int ind;
                    // Anything that fails to parse or lies outside 0 to 99,999,999 becomes 0; for
                    // example "123" gives 123, while "abc" or "-5" give 0.
                    if (int.TryParse(valText, out ind) && 0 <= ind && ind < 100000000)
                    {
                        this.SetValue(ind);
                    }
                    else
                    {
                        this.SetValue(0);
                    }
                    // Tells the host the selection changed; this is the notification type for
                    // which IsEnabledFor returns true. A null edited value sends no notification.
                    parent.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.DiscodeKeieikeitaiChanged1));
                }
            }
            finally
            {
                this.setting = false;
            }
        }
    }



    private void OnCellValidated(object sender, GrapeCity.Win.MultiRow.CellEventArgs e)
    {
        if (e.RowIndex == 0 && e.CellName == StringResourceLoader.LookupString(-622445967))
        {
            GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, e.CellName];
            object val = cell.Value;
            if (val == null)
            {
                // This handler does not check setting; a null or out-of-range committed value is
                // replaced by the current page, so "-3" reverts to whatever value holds.
                cell.Value = this.GetSelectedPage();
            }
            else
            {
                string valText = val.ToString();
                int ind;
                if (!int.TryParse(valText, out ind) || ind < 0 || ind >= 100000000)
                {
                    cell.Value = this.GetSelectedPage();
                }
            }
        }
    }

    private void OnCellContentClick(object sender, GrapeCity.Win.MultiRow.CellEventArgs e)
    {
    }

    public bool IsEnabledFor(SelectionEventArgs2.ItemInfo validationType)
    {
        // Only the page-selection change notification is reported as enabled; every other type
        // gives false.
        if(validationType == SelectionEventArgs2.ItemInfo.DiscodeKeieikeitaiChanged1)
        {
            return true;
        }
        return false;
    }

    public void SetEnabledFor(SelectionEventArgs2.ItemInfo validationType, bool result)
    {
    }

    /// <summary>
    /// セル値が選択やリスト以外の方法で手動編集された場合に、行計上継続をチェックして有効化・エラーメッセージの消去を行う。
    /// </summary>
    private void OnCellEndEdit(object sender, GrapeCity.Win.MultiRow.CellEndEditEventArgs e)
    {
        if (e.RowIndex == 0 && e.CellName == StringResourceLoader.LookupString(-622445967))
        {

            if (setting)
            {
                return;
            }
            try
            {
                this.setting = true;
                GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, StringResourceLoader.LookupString(-622445967)];
                try
                {
                    // A null Value makes ToString throw, and the catch below turns that case into
                    // 0 as well.
                    string valText = cell.Value.ToString();
                    int val;
                    if (int.TryParse(valText, out val) && 0 <= val && val < 100000000)
                    {
                        this.SetValue(val);
                    }
                    else
                    {
                        this.SetValue(0);
                    }
                } catch
                {
                    this.SetValue(0);
                }
                // A result of 0 is shown as the placeholder text rather than the number 0.
                if (this.GetSelectedPage() == 0)
                {
                    cell.Value = StringResourceLoader.LookupString(-622445946);
                }
            }
            finally
            {
                this.setting = false;
            }
        }
    }

    /// <summary>
    /// スクロール状態により、上下ボタンの使用可能化を行う。
    /// スクロール終了イベントで行う。
    /// </summary>
    private void OnScroll(object sender, ScrollEventArgs e)

    {
        if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            // Dividing by ZoomFactor unscales the offset; for example NewValue 150 at zoom 1.5
            // stores 100. Only horizontal scrolling is tracked.
            this.scrollPos = (int)(e.NewValue / this.gcMultiRow.ZoomFactor);
            if (this.timer != null)
            {
                this.timer.Interval = 1;
                this.timer.Start();
            }
        }
    }

    private void ResetScroll(bool rightScroll)
    {

        // Buttons are only disabled here; enabling them again is left to OnScrollEnd.
        if (this.scrollPos <= 0)
        {
            this.buttonJidofuDown.Enabled = false;
        }
        GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, StringResourceLoader.LookupString(-622445927)];

        if (cell.Displayed)
        {
            this.buttonJidofuUp.Enabled = false;
        }

        // Nothing to do when moving left from offset 0 or moving right while the end column is
        // already displayed.
        if ((!rightScroll && this.scrollPos <= 0) || (rightScroll && cell.Displayed))
        {
            return;
        }
        string name = null;
        // Hidden columns are skipped. Moving right picks the first visible column whose Left is
        // past scrollPos; moving left keeps the last one before it and stops at the first one that
        // is not.
        foreach (string name2 in PageNavigatorControl.lefts)
        {
            cell = this.gcMultiRow[0, name2];
            if (cell.Visible)
            {
                // For example, with scrollPos 100 and a visible column at Left 120, a right scroll
                // picks it; a left scroll does not, since 120 is not below 100.
                if (rightScroll) // 先頭から前にスクロールする場合（実際に見える左端を求める）
                {
                    if (cell.Left > this.scrollPos) // 左端の後ろ
                    {
                        name = name2; // 候補列名
                        break; // 繰り返し終了
                    }
                }
                else // 先頭から後ろにスクロールして元に戻る場合（実際に見える左端を求める）
                {
                    if (cell.Left < this.scrollPos) // 左端の前
                    {
                        name = name2; // 候補列名
                    }
                    else
                    {
                        break; // 繰り返し終了
                    }
                }
            }
        }
        // No suitable column leaves the view where it is.
        if (name == null)
        {
            return; // 見えていない場合（全部非表示になっている）は何もしない
        }
        // 先頭の表示位置を変更する
        gcMultiRow.FirstDisplayedCellPosition = new GrapeCity.Win.MultiRow.CellPosition(0, name);
    }

    /// <summary>
    /// タイマーの終了イベント。
    /// </summary>
    private void OnScrollEnd(object sender, EventArgs e)
    {
        // Stopping first makes each start of the timer produce a single refresh.
        timer.Stop();
        // The left button is usable once the view is scrolled away from offset 0, and the right
        // button while the end column is not yet displayed.
        this.buttonJidofuDown.Enabled = this.scrollPos > 0;
        GrapeCity.Win.MultiRow.Cell cell = this.gcMultiRow[0, StringResourceLoader.LookupString(-622445927)];
        this.buttonJidofuUp.Enabled = !cell.Displayed;
    }

    private void SetValue(int value)
    {
        this.value = value;
    }
    #endregion

    /// <summary>
    /// A relayout refreshes the button states through the timer, and presenting the control reloads
    /// the combo items and the value from the project.
    /// </summary>
    void IDisplayState.Relayout() { ResetScroll(); }
    void IDisplayState.Present() { ClearValue(); }
}
