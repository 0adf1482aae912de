/*
 * Shows one editable row of a GrapeCity MultiRow grid filled from the project settings of an
 * EditorHost, with minus and plus buttons that page that row sideways. UpdateFromSettings copies
 * project values into the cells. CellValidated puts back a stored value when a cell is left empty
 * or invalid. CellEndEdit parses the combo cell into selected_value_, and CommitSelection writes
 * that value into the project's Thresholds and amf. Changing the mode cell flips the project's alx
 * flag and swaps which helper's columns are shown. Scrolls and layout requests start a 1 ms timer
 * whose tick refreshes the buttons, and disable_history_on_ is raised while code writes cells so
 * the edit handlers ignore those writes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

sealed partial class CellStripControl : System.Windows.Forms.UserControl , IDisplayState
{
    System.ComponentModel.IContainer components;
    Button plus_button_;
    WheelForwardingMultiRow data_multi_row_;
    EntryRowTemplate template_multi_row_;
    Button minus_button_;
    /// <summary>
    /// Supplies the project, style config and image list; the settings and edit methods dereference
    /// it, so only the two-argument constructor yields a working control.
    /// </summary>
    EditorHost engine_;
    /// <summary>
    /// When false, four cells are shrunk and hidden in the constructor, and the print-related cell
    /// checks are skipped.
    /// </summary>
    bool print_;
    GridColumnController select_key_data_event_manager_;
    QuickFilterPanel select_key_data_event_;
    /// <summary>
    /// Cell names that ScrollButtonUpdate scans in array order to pick a page start; the scan
    /// assumes their Left positions rise along the array.
    /// </summary>
    static String[] data_names;
    /// <summary>
    /// Set while this code writes cells, so CellEndEdit and CellEditedValueChanged ignore those
    /// writes and don't treat them as user edits.
    /// </summary>
    bool disable_history_on_;
    /// <summary>
    /// Horizontal scroll offset at zoom 1, taken from Scroll as NewValue / ZoomFactor (for example
    /// 300 at zoom 1.5 gives 200), so it can be compared with unzoomed cell Left values.
    /// </summary>
    int left_position_;
    /// <summary>
    /// One-shot timer that delays the scroll-button refresh to a later tick, after the grid has
    /// finished scrolling or laying out.
    /// </summary>
    Timer update_timer_;
    /// <summary>
    /// Last accepted threshold; 0 means none, shown as the fixed first combo item.
    /// </summary>
    int selected_value_;
#region コンストラクタ
    /// <summary>
    /// Builds only the child controls: engine_ stays null and no timer exists, so
    /// RequestScrollButtonUpdate does nothing on such an instance.
    /// </summary>
    public CellStripControl()
    {
        InitializeComponent();
    }
    public CellStripControl(
        EditorHost engine,
        bool print)
        : this()
    {
        engine_ = engine;
        print_ = print;
        // Both buttons use the engine's image list: index 0 for minus and 1 for plus, replacing
        // the designer's index.
        minus_button_.ImageList = engine_.cqj.hvq;
        minus_button_.ImageIndex = 0;
        plus_button_.ImageList = engine_.cqj.hvq;
        plus_button_.ImageIndex = 1;
        // The style is read, changed and assigned back, so the grid default hides the selection
        // highlight by using the control's own colors and disables the IME.
        CellStyle style = data_multi_row_.DefaultCellStyle;
        style.SelectionBackColor = this.BackColor;
        style.SelectionForeColor = this.ForeColor;
        style.ImeMode = ImeMode.Disable;
        data_multi_row_.DefaultCellStyle = style;
        data_multi_row_.EditMode = EditMode.EditOnKeystrokeOrShortcutKey;
        data_multi_row_.CurrentCellBorderLine =
            new Line(LineStyle.None, Color.Empty);
        data_multi_row_.AllowAutoExtend = false;
        data_multi_row_.AllowCellContentFloat = false;
        data_multi_row_.AllowClipboard = false;
        data_multi_row_.AllowDrop = false;
        data_multi_row_.AllowMouseWheelAutoScrolling = true;
        data_multi_row_.AllowUserToAddRows = false;
        data_multi_row_.AllowUserToDeleteRows = false;
        data_multi_row_.AllowUserToResize = false;
        data_multi_row_.AllowUserToReverseSelect = false;
        data_multi_row_.AllowUserToShiftSelect = false;
        data_multi_row_.AllowUserToZoom = false;
        // The strip has exactly one row, and every cell lookup in this class uses row 0.
        data_multi_row_.RowCount = 1;
        data_multi_row_.FirstDisplayedCellPosition =
            new CellPosition(0, StringResourceLoader.LookupString(-622446555));
        // The helpers are created only after the row exists, because they are handed the grid and
        // this control.
        select_key_data_event_manager_ =
            new GridColumnController(
                engine_, data_multi_row_, this);
        select_key_data_event_ =
            new QuickFilterPanel(
                false, engine_, data_multi_row_, this);
        // This combo cell keeps the window color when selected, overriding the default set above.
        Cell cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446532)];
        style = cell.Style;
        style.SelectionBackColor = System.Drawing.SystemColors.Window;
        cell.Style = style;
        if (!print_)
        {
            cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446573)];
            // HorizontalResize(1 - Width) shrinks the cell to width 1 (a width of 80 resizes by
            // -79); hiding it also makes ScrollButtonUpdate skip it.
            cell.HorizontalResize(1 - cell.Width);
            cell.Visible = false;
            cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446482)];
            cell.HorizontalResize(1 - cell.Width);
            cell.Visible = false;
            cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446523)];
            cell.HorizontalResize(1 - cell.Width);
            cell.Visible = false;
            cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446507)];
            cell.HorizontalResize(1 - cell.Width);
            cell.Visible = false;
        }
        // The timer must exist before the first ScrollButtonUpdate; with left_position_ at 0 that
        // call only sets the starting button states.
        update_timer_ = new Timer();
        update_timer_.Tick += new EventHandler(UpdateScrollTimer_Tick);
        ScrollButtonUpdate(false);
    }
    static CellStripControl()
    {
        // Cell names are looked up once for all instances.
        data_names = new String[]
        {
            StringResourceLoader.LookupString(-622446555),
            StringResourceLoader.LookupString(-622446424),
            StringResourceLoader.LookupString(-622446573),
            StringResourceLoader.LookupString(-622446523),
            StringResourceLoader.LookupString(-622446401),
            StringResourceLoader.LookupString(-622456003),
            StringResourceLoader.LookupString(-622455597),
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
            StringResourceLoader.LookupString(-622450837),
        };
    }
#endregion コンストラクタ
#region Windows フォーム デザイナで生成されたコード
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// The grid sits between the two buttons and has no scroll bars, so the buttons and the mouse
    /// wheel are the only ways to scroll it sideways.
    /// </summary>
    void InitializeComponent()
    {
        this.plus_button_ = new System.Windows.Forms.Button();
        minus_button_ = new System.Windows.Forms.Button();
        this.data_multi_row_ = new WheelForwardingMultiRow();
        this.template_multi_row_ = new EntryRowTemplate();
        this.SuspendLayout();
        // 
        // plus_button_
        // 
        this.plus_button_.Anchor =
            ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.plus_button_.ImageIndex = 1;
        this.plus_button_.Location = new System.Drawing.Point(1003, 24);
        this.plus_button_.Name = StringResourceLoader.LookupString(-622446008);
        this.plus_button_.Size = new System.Drawing.Size(19, 23);
        this.plus_button_.TabIndex = 0;
        this.plus_button_.UseVisualStyleBackColor = true;
        this.plus_button_.Click +=
            new System.EventHandler(this.plus_button_click);
        // 
        // minus_button_
        // 
        this.minus_button_.Anchor = 
            ((System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left)));
        this.minus_button_.ImageIndex = 1;
        this.minus_button_.Location = new System.Drawing.Point(3, 24);
        this.minus_button_.Name = StringResourceLoader.LookupString(-622445990);
        this.minus_button_.Size = new System.Drawing.Size(19, 23);
        this.minus_button_.TabIndex = 2;
        this.minus_button_.UseVisualStyleBackColor = true;
        this.minus_button_.Click +=
            new System.EventHandler(this.minus_button_click);
        // 
        // data_multi_row_
        // 
        this.data_multi_row_.AllowUserToZoom = false;
        this.data_multi_row_.Anchor =
            ((System.Windows.Forms.AnchorStyles)
            ((((System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom) |
            AnchorStyles.Left) | AnchorStyles.Right)));
        this.data_multi_row_.BackColor =
            System.Drawing.SystemColors.Control;
        this.data_multi_row_.Location =
            new System.Drawing.Point(28, 0);
        this.data_multi_row_.Name = StringResourceLoader.LookupString(-622451303);
        this.data_multi_row_.ScrollBars =
            System.Windows.Forms.ScrollBars.None;
        this.data_multi_row_.ShowCellToolTips = false;
        this.data_multi_row_.ShowEditingIcon = false;
        this.data_multi_row_.Size = new System.Drawing.Size(969, 50);
        this.data_multi_row_.TabIndex = 1;
        this.data_multi_row_.Template = this.template_multi_row_;
        this.data_multi_row_.Text = StringResourceLoader.LookupString(-622451303);
        this.data_multi_row_.CellValidated +=
            new System.EventHandler<CellEventArgs>(
                this.CellValidated);
        this.data_multi_row_.CellEndEdit +=
            new System.EventHandler<CellEndEditEventArgs>(
                this.CellEndEdit);
        this.data_multi_row_.Scroll +=
            new System.Windows.Forms.ScrollEventHandler(
                this.Scroll);
        this.data_multi_row_.CellContentClick +=
            new System.EventHandler<CellEventArgs>(
                this.button_cell_click);
        this.data_multi_row_.CellEditedFormattedValueChanged +=
            new System.EventHandler<CellEditedFormattedValueChangedEventArgs>(
                this.CellEditedValueChanged);
        // 
        // CellStripControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(
            this.minus_button_);
        this.Controls.Add(
            this.data_multi_row_);
        this.Controls.Add(
            this.plus_button_);
        this.Name = StringResourceLoader.LookupString(-622446436);
        this.Size = new System.Drawing.Size(1025, 50);
        this.ResumeLayout(false);
    }
#endregion Windows フォーム デザイナで生成されたコード
    public bool IsAttached()
    {
        return Parent != null;
    }

    /// <summary>
    /// Pushes the current project values into the row; the guard stays raised until the finally
    /// block, even if a write throws.
    /// </summary>
    public void UpdateFromSettings()
    {
        try
        {
            disable_history_on_ = true;
            data_multi_row_.SetValue(
                0, StringResourceLoader.LookupString(-622446555),
                engine_.GetProject().ame);
            Cell cell =
                data_multi_row_[0, StringResourceLoader.LookupString(-622446532)];
            ComboBoxCell comboBoxCell = cell as ComboBoxCell;
            if (comboBoxCell != null)
            {
                comboBoxCell.Items.Clear();
                // The fixed first item stands for 0 and is followed by the project's Thresholds in
                // list order.
                comboBoxCell.Items.Add(StringResourceLoader.LookupString(-622445946));
                foreach (int t in engine_.GetProject().Thresholds)
                {
                    comboBoxCell.Items.Add(t);
                }
                if (engine_.GetProject().amf == 0)
                {
                    comboBoxCell.Value = StringResourceLoader.LookupString(-622445946);
                }
                else
                {
                    comboBoxCell.Value = engine_.GetProject().amf;
                }
            }
            // Keeps selected_value_ in step with amf, so later validation and commits fall back to
            // the project value.
            SetSelectedValue(engine_.GetProject().amf);
            if (print_)
            {
                data_multi_row_.SetValue(
                    0, StringResourceLoader.LookupString(-622446523),
                    engine_.GetProject().amh);
            }
            // alx true maps to mode 0 and the QuickFilterPanel columns; alx false maps to mode 1
            // and the GridColumnController columns.
            bool a = engine_.GetProject().alx;
            if (a)
            {
                data_multi_row_.SetValue(
                    0, StringResourceLoader.LookupString(-622446401), 0);
                select_key_data_event_manager_
                    .SetColumnsVisible(false);
                select_key_data_event_
                    .SetColumnsVisible(true);
            }
            else
            {
                data_multi_row_.SetValue(
                    0, StringResourceLoader.LookupString(-622446401), 1);
                select_key_data_event_manager_
                    .SetColumnsVisible(true);
                select_key_data_event_
                    .SetColumnsVisible(false);
            }
        }
        finally
        {
            disable_history_on_ = false;
        }
    }

    /// <summary>
    /// Commits the current selected_value_ into the project, then clears the items held by both
    /// column helpers.
    /// </summary>
    public void Activate()
    {
        CommitSelection(false);
        select_key_data_event_manager_.ClearItems();
        select_key_data_event_.ClearItems();
    }

    public float GetLevel()
    {
        return data_multi_row_.ZoomFactor;
    }

    /// <summary>
    /// The zoom factor is also the divisor used in Scroll to compute left_position_.
    /// </summary>
    public void SetLevel(float value)
    {
        data_multi_row_.ZoomFactor = value;
    }

    public void RequestScrollButtonUpdate()
    {
        // Null when the parameterless constructor was used.
        if (update_timer_ != null)
        {
            update_timer_.Interval = 1;
            update_timer_.Start();
        }
    }
    /// <summary>
    /// Runs after a row-0 cell is validated and puts back a stored value when the cell is empty or
    /// invalid; values that pass are left alone.
    /// </summary>
    void CellValidated(
        object sender, 
        CellEventArgs args)
    {
        if (args.RowIndex != 0)
        {
            return;
        }
        if (args.CellName ==
            StringResourceLoader.LookupString(-622446555))
        {
            Cell cell =
                data_multi_row_[0, args.CellName];
            object v = cell.Value;
            if (v == null)
            {
                cell.Value = engine_.GetProject().ame;
            }
        }
        else if (args.CellName == 
            StringResourceLoader.LookupString(-622446532))
        {
            Cell cell =
                data_multi_row_[0, args.CellName];
            object v = cell.Value;
            if (v == null)
            {
                cell.Value = GetSelectedValue();
            }
            else
            {
                String s = v.ToString();
                int i;
                // Accepts whole numbers from 0 to 99,999,999; input such as "-5", "abc" or
                // "100000000" falls back to selected_value_.
                if (!int.TryParse(s, out i) 
                    || 0 > i || i >= 100000000)
                {
                    cell.Value = GetSelectedValue();
                }
            }
        }
        else if (print_ && args.CellName ==
            StringResourceLoader.LookupString(-622446523))
        {
            Cell cell =
                data_multi_row_[0, args.CellName];
            object v = cell.Value;
            if (v == null)
            {
                cell.Value = engine_.GetProject().amh;
            }
        }
        else if (args.CellName ==
            StringResourceLoader.LookupString(-622446401))
        {
            Cell cell =
                data_multi_row_[0, args.CellName];
            object v = cell.Value;
            if (v == null)
            {
                // An empty mode cell is restored from alx, using the same 0/1 mapping as
                // UpdateFromSettings.
                if (engine_.GetProject().alx)
                {
                    cell.Value = 0;
                }
                else
                {
                    cell.Value = 1;
                }
            }
        }
    }
    /// <summary>
    /// Stores the mode in alx and swaps the visible column set. It adds style flags for the new
    /// mode before RaiseChanged, so listeners see them, and tells the engine through crt. It then
    /// schedules a button refresh, since the visible columns changed.
    /// </summary>
    void ApplyListAction(bool changeValue)
    {
        engine_.GetProject().alx = changeValue;
        if (changeValue)
        {
            select_key_data_event_
                .SetColumnsVisible(true);
            select_key_data_event_manager_
                .SetColumnsVisible(false);
        }
        else
        {
            select_key_data_event_manager_
                .SetColumnsVisible(true);
            select_key_data_event_
                .SetColumnsVisible(false);
        }
        if (changeValue)
        {
            engine_.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.ANALYSE_CORRECTION);
        }
        else
        {
            engine_.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.STATION_NAME);
            engine_.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.ANALYSE_CUMULATIVE);
        }
        engine_.GetStyleConfig().RaiseChanged();
        engine_.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.MANAGE_LOOP));
        if (update_timer_ != null)
        {
            update_timer_.Interval = 1;
            update_timer_.Start();
        }
    }

    /// <summary>
    /// A user change of the mode cell switches the column set; 0 is the alx mode, as in
    /// UpdateFromSettings.
    /// </summary>
    void CellEditedValueChanged(object sender, CellEditedFormattedValueChangedEventArgs args)
    {
        if (disable_history_on_ || args.RowIndex != 0 ||
            args.CellName != StringResourceLoader.LookupString(-622446401))
        {
            return;
        }
        object v = data_multi_row_[0, args.CellName].EditedFormattedValue;
        int mode;
        if (v != null && int.TryParse(v.ToString(), out mode))
        {
            // Only 0 selects alx mode; any other number, such as 1, clears it. Text that doesn't
            // parse is ignored.
            ApplyListAction(mode == 0);
        }
    }

    void button_cell_click(object sender, CellEventArgs args)
    {
        // Disabled button cells swallow the click; only the print cell in print mode reaches the
        // engine.
        Cell current_cell = data_multi_row_[args.RowIndex, args.CellIndex];
        if (!current_cell.Enabled)
        {
            return;
        }
        if (args.RowIndex != 0)
        {
            return;
        }
        if (print_)
        {
            if (args.CellName ==
                StringResourceLoader.LookupString(-622446573))
            {
                engine_.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.PRINT_CUMULATIVE));
            }
        }
    }
    /// <summary>
    /// STATION_NAME always reports enabled. The two print cells report their own Enabled state only
    /// when print_ is set; every other case is false.
    /// </summary>
    public bool IsEnabledFor(SelectionEventArgs2.ItemInfo p)
    {
        SelectionEventArgs2.ItemInfo index = p;
        switch (index)
        {
        default:
            break;

        case SelectionEventArgs2.ItemInfo.STATION_NAME:
            return true;
        case SelectionEventArgs2.ItemInfo.PRINT_CUMULATIVE:
            if (print_)
            {
                Cell print_cumulative_cell =
                    data_multi_row_[0,
                    StringResourceLoader.LookupString(-622446573)];
                return print_cumulative_cell.Enabled;
            }
            break;

        case SelectionEventArgs2.ItemInfo.ANALYSE_LIST_CUMULATIVE:
            if (print_)
            {
                Cell list_cumulative_cell =
                    data_multi_row_[0,
                    StringResourceLoader.LookupString(-622446523)];
                return list_cumulative_cell.Enabled;
            }
            break;
        }
        return false;
    }
    /// <summary>
    /// Only the two print cells can be toggled, and only in print mode; other items, STATION_NAME
    /// included, are ignored.
    /// </summary>
    public void SetEnabledFor(SelectionEventArgs2.ItemInfo p, bool b)
    {
        SelectionEventArgs2.ItemInfo index = p;
        switch (index)
        {
        default:
            return;

        case SelectionEventArgs2.ItemInfo.PRINT_CUMULATIVE:
            if (print_)
            {
                Cell print_cumulative_cell =
                    data_multi_row_[0,
                    StringResourceLoader.LookupString(-622446573)];
                print_cumulative_cell.Enabled = b;
            }
            break;
        case SelectionEventArgs2.ItemInfo.ANALYSE_LIST_CUMULATIVE:
            if (print_)
            {
                Cell list_cumulative_cell =
                    data_multi_row_[0,
                    StringResourceLoader.LookupString(-622446523)];
                list_cumulative_cell.Enabled = b;
            }
            break;
        }
    }

    public int GetSelectedValue()
    {
        return selected_value_;
    }

    void SetSelectedValue(int value)
    {
        selected_value_ = value;
    }

    /// <summary>
    /// Writes selected_value_ into the project. A value of 0 only sets amf to 0 and shows the fixed
    /// item, leaving Thresholds unchanged. The return still runs the finally block that lowers the
    /// guard.
    /// </summary>
    public void CommitSelection(bool changeValue)
    {
        try
        {
            disable_history_on_ = true;
            Cell cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446532)];
            ComboBoxCell comboBoxCell = cell as ComboBoxCell;
            if (GetSelectedValue() == 0)
            {
                engine_.GetProject().amf = 0;
                if (comboBoxCell != null)
                {
                    comboBoxCell.Value = StringResourceLoader.LookupString(-622445946);
                }
                return;
            }
            // Moves the value to the front without duplicating it; for example [10, 50, 100] with
            // 50 becomes [50, 10, 100], and a new 70 becomes [70, 10, 50, 100].
            engine_.GetProject().Thresholds.Remove(GetSelectedValue());
            engine_.GetProject().Thresholds.Insert(0, GetSelectedValue());
            engine_.GetProject().amf = GetSelectedValue();
            if (comboBoxCell != null)
            {
                // The items are rebuilt so the combo shows the reordered list, with the fixed item
                // first as in UpdateFromSettings.
                comboBoxCell.Items.Clear();
                comboBoxCell.Items.Add(StringResourceLoader.LookupString(-622445946));
                foreach (int t
                    in engine_.GetProject().Thresholds)
                {
                    comboBoxCell.Items.Add(t);
                }
                comboBoxCell.Value = engine_.GetProject().amf;
            }
        }
        finally
        {
            disable_history_on_ = false;
        }
    }
    /// <summary>
    /// Turns a finished combo edit into selected_value_ without touching the project;
    /// CommitSelection writes it there later.
    /// </summary>
    private void CellEndEdit(
        object sender,
        CellEndEditEventArgs args)
    {
        if (args.RowIndex == 0)
        {
            if (args.CellName == StringResourceLoader.LookupString(-622446532))
            {
                if (disable_history_on_)
                {
                    return;
                }
                try
                {
                    disable_history_on_ = true;
                    Cell cell = data_multi_row_[0, StringResourceLoader.LookupString(-622446532)];
                    int i;
                    try
                    {
                        // A null Value throws here and is caught below, so an empty cell also
                        // yields 0.
                        String s = cell.Value.ToString();
                        if (!int.TryParse(s, out i) 
                            || i < 0 || i >= 100000000)
                        {
                            SetSelectedValue(0);
                        }
                        else
                        {
                            SetSelectedValue(i);
                        }
                    }
                    catch
                    {
                        SetSelectedValue(0);
                    }
                    if (GetSelectedValue() == 0)
                    {
                        // Any value that is rejected or zero is shown as the fixed item.
                        cell.Value = StringResourceLoader.LookupString(-622445946);
                    }
                }
                finally
                {
                    disable_history_on_ = false;
                }
            }
        }
    }

    void Scroll(
        object sender,
        ScrollEventArgs args)
    {
        // Only horizontal scrolls matter; the new offset is stored at zoom 1 and a button refresh
        // is scheduled.
        if (args.ScrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            left_position_ = (int)(args.NewValue / data_multi_row_.ZoomFactor);
            if (update_timer_ != null)
            {
                update_timer_.Interval = 1;
                update_timer_.Start();
            }
        }
    }

    /// <summary>
    /// change true pages forward (plus) and false pages back (minus). It first disables a button
    /// already at its limit: minus when the offset is 0 or less, and plus when the end cell is
    /// already displayed. It then returns early when there is nothing to do in that direction.
    /// </summary>
    void ScrollButtonUpdate(bool change)
    {
        if (left_position_ <= 0)
        {
            minus_button_.Enabled = false;
        }
        Cell cumulative_cell = 
            data_multi_row_[0, StringResourceLoader.LookupString(-622445927)];
        if (cumulative_cell.Displayed)
        {
            plus_button_.Enabled = false;
        }
        if ((!change) && (left_position_ <= 0))
        {
            return;
        }
        if (change && cumulative_cell.Displayed)
        {
            return;
        }
        String name = null;
        // Hidden cells are skipped. With visible Lefts 0, 100 and 250 and an offset of 100, a
        // forward page picks the cell at 250 (the first cell with Left greater than 100). A back
        // page picks the cell at 0 (the last cell with Left less than 100).
        foreach (String s in data_names)
        {
            cumulative_cell = data_multi_row_[0, s];
            if (!cumulative_cell.Visible)
            {
                continue;
            }
            if (change)
            {
                if (cumulative_cell.Left > left_position_)
                {
                    name = s;
                    break;
                }
            }
            else
            {
                if (cumulative_cell.Left >= left_position_)
                {
                    break;
                }
                name = s;
            }
        }
        // No match leaves the grid where it is.
        if (name != null)
        {
            data_multi_row_.FirstDisplayedCellPosition =
                new CellPosition(0, name);
        }
    }

    void plus_button_click(object sender, EventArgs args)
    {
        ScrollButtonUpdate(true);
    }

    void minus_button_click(object sender, EventArgs args)
    {
        ScrollButtonUpdate(false);
    }

    void UpdateScrollTimer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes each Start give a single tick; both buttons are then set from the
        // current offset and the end cell's display state.
        update_timer_.Stop();
        minus_button_.Enabled = (left_position_ > 0);
        Cell cell = data_multi_row_[0, StringResourceLoader.LookupString(-622445927)];
        plus_button_.Enabled = !cell.Displayed;
    }

    /// <summary>
    /// Layout changes refresh the buttons, and presenting the control reloads the settings.
    /// </summary>
    void IDisplayState.Relayout() { RequestScrollButtonUpdate(); }
    void IDisplayState.Present() { UpdateFromSettings(); }
}
