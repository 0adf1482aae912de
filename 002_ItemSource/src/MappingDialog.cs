/*
 * Lets the user narrow a set of item paths by choosing one caption per column in a grid of label
 * and combo box pairs, then applies or reports the matching path. The constructor reads either the
 * subtitle side (secondary path, page table) or the title side (primary path, column table) of the
 * layout. InitializeOeDialog builds and sizes the one-row template, and LoadBaseSeg fills each
 * combo with the captions still reachable given the choices in the other columns. Each combo
 * change stores its choice in fixedParam and refills the lists, with inProgressRowChanging
 * guarding against re-entry. On OK, the first path matching every chosen caption either becomes
 * pickedCombination, when a validList was passed, or replaces the layout's current path and raises
 * style flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

internal sealed partial class MappingDialog : Form
{
    private IContainer components;
    private GcMultiRow gcMultiRow1;
    /// <summary>
    /// True selects the subtitle side of the layout (subtitle texts and options, SecondaryPath,
    /// PageTable); false selects the title side (title texts and options, PrimaryPath,
    /// ColumnTable).
    /// </summary>
    private readonly bool m_PINParamDialog;
    private EditorHost m_mainData;
    private StyleConfig m_formData;
    private ItemSequence model;
    /// <summary>
    /// Cell names indexed by column: entry i of each array names the label and the combo box of
    /// column i, so both arrays cap the dialog at ten columns, and the handlers find a column by
    /// matching these names.
    /// </summary>
    static string[] oeCellNames, allowDblCellNames;
    /// <summary>
    /// Current choice per visible column, with length allowDblCount; null means the column is
    /// unconstrained and shows as the asterisk entry.
    /// </summary>
    private ViewSettings.Caption[] fixedParam;
    private Template gcTemplate;
    /// <summary>
    /// Unzoomed client size computed in InitializeOeDialog; both zoom paths multiply it by the
    /// project's zoom factor.
    /// </summary>
    private Size formSize;
    /// <summary>
    /// Number of columns shown: the count of leading true entries in the chosen hasValue array, at
    /// most ten.
    /// </summary>
    private int allowDblCount;
    /// <summary>
    /// Optional caller-supplied array used instead of the layout's option flags; when present, OK
    /// writes into it and records pickedCombination instead of replacing the layout's path, and no
    /// style flags are raised.
    /// </summary>
    private bool[] validList;
    /// <summary>
    /// Set by OK only in validList mode, to the first path that matches every chosen caption; left
    /// untouched if none matches.
    /// </summary>
    internal ViewSettings.ItemPath pickedCombination;

    /// <summary>
    /// Raised while the combo lists are being refilled, so value-change events fired during that
    /// work return without reacting.
    /// </summary>
    private bool inProgressRowChanging = false;

    public MappingDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A null validList means the layout's own option flags are read and updated.
    /// </summary>
    public MappingDialog(bool pinParam, EditorHost mainData, bool[] validList = null)
        : this()
    {
        m_PINParamDialog = pinParam;
        m_mainData = mainData;
        m_formData = m_mainData.GetStyleConfig();
        model = m_mainData.GetItemSequence();
        this.validList = validList;

        // this() has already run InitializeComponent, so the grid exists; the fields set above
        // must be in place before the layout is read, the form sized and the combos loaded.
        InitializeOeDialog();
    }

    static MappingDialog()
    {
        oeCellNames = new String[] {
			"label1",
			"label2",
			"label3",
			"label4",
			"label5",
			"label6",
			"label7",
			"label81",
			"label82",
			"label9"
        };
        allowDblCellNames = new String[] {
			"comboBox1",
			"comboBox2",
			"comboBox3",
			"comboBox4",
			"comboBox5",
			"comboBox6",
			"comboBox7",
			"comboBox8",
			"comboBox9",
			"comboBox10"
        };
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up the grid and the form; the three grid handlers and the Load handler wired here drive
    /// the rest of the dialog.
    /// </summary>
    private void InitializeComponent()
    {
        this.gcMultiRow1 = new GrapeCity.Win.MultiRow.GcMultiRow();
        this.SuspendLayout();
        // 
        // gcMultiRow1
        // 
        this.gcMultiRow1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gcMultiRow1.Location = new System.Drawing.Point(0, 0);
        this.gcMultiRow1.Name = "gcMultiRow1";
        this.gcMultiRow1.ScrollBars = System.Windows.Forms.ScrollBars.None;
        this.gcMultiRow1.Size = new System.Drawing.Size(292, 448);
        this.gcMultiRow1.TabIndex = 0;
        this.gcMultiRow1.Text = "gcMultiRow1";
        this.gcMultiRow1.ZoomFactorChanged += new System.EventHandler(this.gcMultiRow1_ZoomFactorChanged);
        this.gcMultiRow1.CellContentClick += new System.EventHandler<GrapeCity.Win.MultiRow.CellEventArgs>(this.gcMultiRow1_CellContentClick);
        this.gcMultiRow1.CellEditedFormattedValueChanged += new System.EventHandler<GrapeCity.Win.MultiRow.CellEditedFormattedValueChangedEventArgs>(this.gcMultiRow1_CellEditedFormattedValueChanged);
        // 
        // MappingDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 448);
        this.Controls.Add(this.gcMultiRow1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = "qw_";
        this.Text = "PIN値入力";
        this.Load += new System.EventHandler(this.MappingDialog_Load);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// ダイアログ生成
    /// </summary>
    private void MappingDialog_Load(object sender, EventArgs e)
    {
        var rect = new Rectangle();
        // Centres the dialog horizontally on the cursor with its top at the cursor, then clamps it
        // to the primary screen. For example, with width 292, cursor X 1900 and a 1920-wide
        // screen, offsetPt is 1754 and rightPt 2046, so offsetPt becomes 1628.
        Point pt = Cursor.Position;

        int offsetPt = pt.X - (this.Width / 2);      //ダイアログの中央にカーソル
        int rightPt = offsetPt + this.Width;      //右境界線

        //右境界線を超えるとき
        rect = Screen.PrimaryScreen.Bounds;
        if (rightPt > rect.Width)
        {
            rect = Screen.PrimaryScreen.Bounds;
            offsetPt = (rect.Width - this.Width);
        }

        //左端を超えるとき
        if (offsetPt < 0)
        {
            // The left clamp runs after the right one, so a dialog wider than the screen ends up
            // at 0.
            offsetPt = 0;
        }

        //高さ
        Point ptPosition = Cursor.Position;
        int yPt = ptPosition.Y;

        //下端を超えるとき
        if ((yPt + this.Height) > Screen.PrimaryScreen.Bounds.Height)
        {
            // Only the primary screen's bounds are used, for both axes.
            yPt = Screen.PrimaryScreen.Bounds.Height - this.Height;
        }

        //上端を超えたとき
        if (yPt < 0)
        {
            yPt = 0;
        }

        this.Location = new Point(offsetPt, yPt);

        // Focus moves only when at least one column exists, since otherwise the template has no
        // comboBox1 cell.
        if (allowDblCount > 0)
        {
            gcMultiRow1.CurrentCellPosition = new CellPosition(0, allowDblCellNames[0]);                   //最初の列にフォーカス
        }

    }

    /// <summary>
    /// フォームの生成
    /// </summary>
    private void InitializeOeDialog()
    {
        this.gcTemplate = new GrapeCity.Win.MultiRow.Template();
        // Vertical step between column rows; each label sits 8 pixels below the top of its combo.
        int yInterval = 35;

        int x = 0;
        this.gcTemplate.Row.BackColor = SystemColors.Control;
        this.gcTemplate.Row.DefaultCellStyle = new GrapeCity.Win.MultiRow.CellStyle()
        {
            Border = new Border()
        };

        ButtonCell buttonOk = new GrapeCity.Win.MultiRow.ButtonCell();
        ButtonCell buttonCancel = new GrapeCity.Win.MultiRow.ButtonCell();

        buttonOk.Location = new System.Drawing.Point(124, 12);
        buttonOk.Name = "button2";
        buttonOk.Size = new System.Drawing.Size(75, 23);
        // TabIndex counter: OK and Cancel take 0 and 1, then each column's label and combo take
        // the next two.
        buttonOk.TabIndex = x++;
        buttonOk.Value = "OK";

        buttonCancel.Location = new System.Drawing.Point(205, 12);
        buttonCancel.Name = "button3";
        buttonCancel.Size = new System.Drawing.Size(75, 23);
        buttonCancel.TabIndex = x++;
        buttonCancel.Value = "CANCEL";

        Size labelSize = new Size(29, 12);
        Size comboSize = new Size(132, 20);
        CellStyle cellStyleRight = new CellStyle() { TextAlign = MultiRowContentAlignment.MiddleRight };
        CellStyle cellStyle = new CellStyle() { SelectionBackColor = Color.White, SelectionForeColor = Color.Black, BackColor = Color.White };

        //コントロールのサイズを計算
        using (Graphics g = this.CreateGraphics())
        {
            ViewSettings settings = m_formData.layout;
            bool[] hasValue;
            string[] texts;
            ItemList<ViewSettings.Caption>[] captionLists;

            // The three arrays chosen here must be parallel by column index; texts and
            // captionLists are read for every counted column.
            if (m_PINParamDialog)
            {
                hasValue = settings.subtitleHasValue;
                texts = settings.subtitleTexts;
                captionLists = settings.subtitleCaptionLists;
            }
            else
            {
                hasValue = settings.titleHasValue;
                texts = settings.titleTexts;
                captionLists = settings.titleCaptionLists;
            }

            // The first false entry stops the count, so later columns are not shown even if they
            // are marked.
            for (allowDblCount = 0; allowDblCount < 10; allowDblCount++)
            {
                if (!hasValue[allowDblCount])
                {
                    break;
                }
            }

            fixedParam = new ViewSettings.Caption[allowDblCount];

            //幅を取る
            int w1 = 50;
            int w2 = 90;
            // Combo width starts at 90 or the width of the asterisk text, whichever is larger,
            // then loses the label height (12) as margin; caption widths measured below may widen
            // it again.
            Size size = TextRenderer.MeasureText(g, new ComboItem2(null).ToString(), gcMultiRow1.Font);
            if (w2 < size.Width)
            {
                w2 = size.Width;
            }
            w2 -= labelSize.Height; //余計なマージンを削る

            // The widest label text (at least 50) and the widest caption in any column's list set
            // one shared width for all labels and one for all combos.
            for (int i = 0; i < allowDblCount; i++)
            {
                //ラベルサイズ
                size = TextRenderer.MeasureText(g, texts[i].ToString(), gcMultiRow1.Font);
                if (w1 < size.Width)
                {
                    w1 = size.Width;
                }

                //コンボボックスサイズ
                if (captionLists[i] != null)
                {
                    foreach (ViewSettings.Caption pn in captionLists[i])
                    {
                        size = TextRenderer.MeasureText(g, pn.ToString(), gcMultiRow1.Font);
                        if (w2 < size.Width)
                        {
                            w2 = size.Width;
                        }
                    }
                }
            }

            labelSize.Width = w1;
            // Leaves room for the drop-down's scroll bar.
            w2 += (SystemInformation.HorizontalScrollBarThumbWidth);    //スクロールバー分
            comboSize.Width = w2;

            int labelX = 12;
            // The combo column starts 6 pixels to the right of the widest label.
            int labelX2 = w1 + labelX + 6;
            // The first row starts below the buttons, which sit at y 12 with height 23.
            const int y0 = 50;

            int y = y0;
            this.gcTemplate.Row.Cells.Add(buttonOk);
            this.gcTemplate.Row.Cells.Add(buttonCancel);

            //ラベルとコンボボックスを用意する
            for (int i = 0; i < allowDblCount; i++)
            {
                LabelCell lc = new LabelCell();
                lc.Location = new System.Drawing.Point(labelX, y + 8);
                lc.Name = oeCellNames[i];
                lc.Size = labelSize;
                lc.Style = cellStyleRight;
                lc.TabIndex = x++;
                lc.Value = texts[i];

                SelectableComboBoxCell cb = new SelectableComboBoxCell();
                cb.Location = new System.Drawing.Point(labelX2, y);
                cb.MaxDropDownItems = 30;
                cb.Name = allowDblCellNames[i];
                cb.Size = comboSize;
                cb.Style = cellStyle;
                cb.TabIndex = x++;

                this.gcTemplate.Row.Cells.Add(lc);
                this.gcTemplate.Row.Cells.Add(cb);

                y += yInterval;
            }

            // Bottom margin; with three columns the row height is 50 + 3 × 35 + 25 = 180.
            y += 25;

            //ウィンドウサイズ
            int width = labelX2 + w2 + 20;

            if (width < this.ClientSize.Width)
            {
                width = this.ClientSize.Width;
            }

            this.gcTemplate.Width = width;
            this.gcTemplate.Row.Height = y;

            //ボタンの位置を調整。
            int btHanakan = buttonOk.Left - buttonCancel.Left;
            buttonCancel.Location = new System.Drawing.Point(width - buttonCancel.Width - 20, buttonCancel.Top);        //右寄せ
            buttonOk.Location = new System.Drawing.Point(buttonCancel.Left + btHanakan, buttonOk.Top);                 //左寄せ

            // DefaultCellStyle is read, changed and assigned back, so selection colours match the
            // form and IME input is off in the cells.
            CellStyle defaultStyle = this.gcMultiRow1.DefaultCellStyle;
            defaultStyle.SelectionBackColor = this.BackColor;
            defaultStyle.SelectionForeColor = this.ForeColor;
            defaultStyle.ImeMode = ImeMode.Disable;
            this.gcMultiRow1.DefaultCellStyle = defaultStyle;

            this.gcMultiRow1.Template = gcTemplate;
            this.gcMultiRow1.EditMode = GrapeCity.Win.MultiRow.EditMode.EditOnKeystrokeOrShortcutKey;
            this.gcMultiRow1.CurrentCellBorderLine = new GrapeCity.Win.MultiRow.Line(GrapeCity.Win.MultiRow.LineStyle.None, Color.Empty);
            this.gcMultiRow1.AllowAutoExtend = false;
            this.gcMultiRow1.AllowCellContentFloat = false;
            this.gcMultiRow1.AllowClipboard = false;
            this.gcMultiRow1.AllowDrop = false;
            this.gcMultiRow1.AllowMouseWheelAutoScrolling = true;
            this.gcMultiRow1.AllowUserToAddRows = false;
            this.gcMultiRow1.AllowUserToDeleteRows = false;
            this.gcMultiRow1.AllowUserToResize = false;
            this.gcMultiRow1.AllowUserToReverseSelect = false;
            this.gcMultiRow1.AllowUserToShiftSelect = false;
            this.gcMultiRow1.AllowUserToZoom = true;
            // One row holds all the cells and the grid may not add or remove rows, so every lookup
            // uses row 0.
            this.gcMultiRow1.RowCount = 1;

            // Zoom comes from the project's ane value; the client size is the unzoomed formSize
            // times that same factor, truncated to int.
            this.gcMultiRow1.ZoomFactor = m_mainData.GetProject().ane;

            formSize = new Size(width, y);
            this.ClientSize = new Size((int)(formSize.Width * m_mainData.GetProject().ane), (int)(formSize.Height * m_mainData.GetProject().ane));
        }

        //テーブルに値を入れる
        try
        {
            // The flag stays raised during the first load, so cell value changes made while
            // filling the combos are ignored; finally clears it even if loading throws.
            inProgressRowChanging = true;
            LoadBaseSeg(true);
        }
        finally { inProgressRowChanging = false; }
    }

    /// <summary>
    /// テーブルに値を入れる
    /// </summary>
    /// <param name="fixedChange"></param>
    private void LoadBaseSeg(bool fixedChange)
    {
        //列に参照できる値が入る。
        if (fixedChange)
        {
            // With fixedChange the column choices are reset from the layout's current path;
            // without it, the choices already in fixedParam, set by the combo handler, are kept.
            ViewSettings.ItemPath selSeg = null;
            bool[] selSegParamOk = null;

            //コンボボックス右側が変わる。
            if (m_PINParamDialog)
            {
                selSeg = m_formData.layout.SecondaryPath.GetPath();
                selSegParamOk = m_formData.layout.subtitleOptions;
            }
            else
            {
                selSeg = m_formData.layout.PrimaryPath.GetPath();
                selSegParamOk = m_formData.layout.titleOptions;
            }

            if (validList != null)
            {
                selSegParamOk = validList;
            }

            //何も選択されていないとき。
            for (int i = 0; i < allowDblCount; i++)
            {
                // A column keeps the current path's caption only where its option flag (or
                // validList entry) is true; otherwise it starts unconstrained. Both selSeg and the
                // flag array need at least allowDblCount entries.
                if (selSegParamOk[i])
                {
                    fixedParam[i] = selSeg[i];
                }
                else
                {
                    fixedParam[i] = null;
                }
            }
        }

        IEnumerable<ViewSettings.ItemPath> segList;
        if (m_PINParamDialog)
        {
            segList = m_formData.layout.PageTable.GetPaths(m_formData.layout);
        }
        else
        {
            segList = m_formData.layout.ColumnTable.GetPaths(m_formData.layout);
        }

        ItemList<ComboItem2>[] newParaParamList = new ItemList<ComboItem2>[allowDblCount];
        // mask has one bit per column; with three columns it is 0b111.
        int mask = 0;
        for (int i = 0; i < allowDblCount; i++)
        {
            mask |= (1 << i);
            // The asterisk item is added first to each list, and selIndex 0 below picks it for
            // unconstrained columns.
            newParaParamList[i] = new ItemList<ComboItem2>();
            newParaParamList[i].ieu(new ComboItem2(null));       //最初は空が入ってる
        }

        foreach (ViewSettings.ItemPath seg in segList)
        {
            // Bit i is set when column i has no choice, or when seg.bzd accepts column i's choice
            // for this path.
            int flags = 0;
            for (int i = 0; i < allowDblCount; i++)
            {
                if ((fixedParam[i] == null) || seg.bzd(i, fixedParam[i]))
                    flags |= (1 << i);
            }

            //もとめたフラグは当然チェック済み
            //定義済みの条件で、この線分の常態で採用できるものすべて
            for (int i = 0; i < allowDblCount; i++)
            {
                // A path adds its caption to column i when it fits every other column, with column
                // i itself ignored, so each list shows the alternatives reachable by changing only
                // that column. With three columns and i = 1, except is 0b101; a path with flags
                // 0b101 adds its caption to column 1 even though it differs from column 1's
                // current choice.
                int except = (~(1 << i)) & mask;

                //この線分のフラグが、列に選択できる線分があるかどうか。
                if ((flags & except) == except)
                {
                    // Paths shorter than the column count offer ViewSettings.EmptyCaption for the
                    // missing columns.
                    if (i < seg.Count)
                    {
                        newParaParamList[i].ieu(new ComboItem2(seg[i]));
                    }
                    else
                    {
                        newParaParamList[i].ieu(new ComboItem2(ViewSettings.EmptyCaption));
                    }
                }
            }
        }

        //コンボボックスを与える
        for (int i = 0; i < allowDblCount; i++)
        {
            var cell = gcMultiRow1[0, allowDblCellNames[i]];
            SelectableComboBoxCell cbcell = cell as SelectableComboBoxCell;
            if (cbcell != null)
            {
                // Items and value are cleared before the new list is copied in, so entries from
                // the previous fill do not remain.
                cbcell.Items.Clear();
                cbcell.Value = null;

                foreach (ComboItem2 ad in newParaParamList[i])
                {
                    cbcell.Items.Add(ad);
                }
            }

            int selIndex = 0;
            // Unconstrained columns select index 0; constrained ones select the position iet
            // returns for an item wrapping the same caption.
            if (fixedParam[i] != null)
            {
                selIndex = newParaParamList[i].iet(new ComboItem2(fixedParam[i]));
            }

            cbcell.SetSelectedIndex(selIndex);

            // Value is assigned only when the index lies inside the item list.
            if ((0 <= selIndex) && (selIndex < cbcell.Items.Count))
            {
                cbcell.Value = cbcell.Items[selIndex];
            }
        }
    }

    /// <summary>
    /// ゾーム時
    /// </summary>
    private void gcMultiRow1_ZoomFactorChanged(object sender, EventArgs e)
    {
        // Stores the user's zoom back into the project, so a dialog built later starts at this
        // zoom, and rescales the client size from the unzoomed formSize.
        m_mainData.GetProject().ane = this.gcMultiRow1.ZoomFactor;
        this.ClientSize = new Size((int)(formSize.Width * m_mainData.GetProject().ane), (int)(formSize.Height * m_mainData.GetProject().ane));
    }

    /// <summary>
    /// OK,CANCELボタンの処理
    /// </summary>
    private void gcMultiRow1_CellContentClick(object sender, GrapeCity.Win.MultiRow.CellEventArgs e)
    {
        // Only row 0 exists; the cell name tells OK (button2) from Cancel (button3).
        if (e.RowIndex == 0)
        {
            if (e.CellName == "button2")
            {
                //値が変わるとしたらここ
                bool[] roadMatrix;
                // Each mode has its own flag values for a change to the option array (prepCmd) and
                // for a change of path (postCmd).
                StyleConfig.StyleFlags prepCmd, postCmd;
                IEnumerable<ViewSettings.ItemPath> segList;

                if (m_PINParamDialog)
                {
                    roadMatrix = m_formData.layout.subtitleOptions;
                    prepCmd = (StyleConfig.StyleFlags)8;
                    postCmd = (StyleConfig.StyleFlags)(1 << 8);
                    segList = m_formData.layout.PageTable.GetPaths(m_formData.layout);
                }
                else
                {
                    roadMatrix = m_formData.layout.titleOptions;
                    prepCmd = (StyleConfig.StyleFlags)4;
                    postCmd = (StyleConfig.StyleFlags)(1 << 7);
                    segList = m_formData.layout.ColumnTable.GetPaths(m_formData.layout);
                }

                // With validList, the option writes below go to the caller's array and do not
                // raise prepCmd.
                if (validList != null)
                {
                    roadMatrix = validList;
                }

                bool updateParamValid = false;
                bool updateSelSeg = false;

                // Scans the paths in table order and stops at the first one that matches every
                // constrained column.
                foreach (ViewSettings.ItemPath seg in segList)
                {
                    bool NewSegOk = true;

                    // During the scan, each unconstrained column's flag is cleared and each
                    // constrained column's flag is set, up to the first column where the path
                    // fails; updateParamValid records any flip when the layout's array is in use.
                    for (int i = 0; i < allowDblCount; i++)
                    {
                        if (fixedParam[i] == null)
                        {
                            if (roadMatrix[i])
                            {
                                roadMatrix[i] = false;
                                if (validList == null)
                                {
                                    updateParamValid = true;
                                }
                            }
                        }
                        else
                        {
                            if (!seg.bzd(i, fixedParam[i]))
                            {
                                NewSegOk = false;
                                break;
                            }

                            if (!roadMatrix[i])
                            {
                                roadMatrix[i] = true;
                                if (validList == null)
                                {
                                    updateParamValid = true;
                                }
                            }
                        }
                    }

                    // The first full match ends the scan in every branch: it is reported through
                    // pickedCombination in validList mode, left alone if it equals the current
                    // path, or installed as the new path.
                    if (NewSegOk)
                    {
                        if (validList != null)
                        {
                            pickedCombination = seg;
                            break;
                        }

                        if (m_PINParamDialog)
                        {
                            if (m_formData.layout.SecondaryPath.GetPath().CompareTo(seg) == 0)
                                break;

                            // The new selection keeps the caption of the old one and takes the chosen
                            // combination.
                            m_formData.layout.SecondaryPath = new ViewSettings.PathSelection(m_formData.layout.SecondaryPath.GetCaption(), seg);
                            updateSelSeg = true;
                        }
                        else
                        {
                            if (m_formData.layout.PrimaryPath.GetPath().CompareTo(seg) == 0)
                                break;

                            m_formData.layout.PrimaryPath = new ViewSettings.PathSelection(m_formData.layout.PrimaryPath.GetCaption(), seg);
                            updateSelSeg = true;
                        }

                        break;
                    }
                }

                // The flags are added only after the scan, and each only when its kind of change
                // happened; the dialog returns OK even when no path matched.
                if (updateParamValid)
                {
                    m_formData.AddFlags(prepCmd);
                }

                if (updateSelSeg)
                {
                    m_formData.AddFlags(postCmd);
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;

                return;
            }

            // Cancel skips the OK branch, which is the only place that writes to the layout or
            // validList.
            if (e.CellName == "button3")
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
    }

    /// <summary>
    /// コンボボックスが変更されたら候補を更新する。
    /// </summary>
    private void gcMultiRow1_CellEditedFormattedValueChanged(object sender, GrapeCity.Win.MultiRow.CellEditedFormattedValueChangedEventArgs e)
    {
        Cell cell;

        if (e.RowIndex == 0)
        {
            // The loop runs over all ten names, but only the first allowDblCount combos exist, so
            // a matching i stays within fixedParam.
            for (int i = 0; i < 10; i++)
            {
                if (e.CellName == allowDblCellNames[i])
                {
                    // Events raised while LoadBaseSeg refills the cells return here, so one refill
                    // does not start another.
                    if (inProgressRowChanging)
                        return;

                    try
                    {
                        inProgressRowChanging = true;

                        cell = gcMultiRow1[0, e.CellName];

                        SelectableComboBoxCell cbcell = cell as SelectableComboBoxCell;
                        // break leaves the name loop; finally still clears the flag.
                        if (cbcell == null)
                            break;

                        int sel = cbcell.GetSelectedIndex();
                        if (sel < 0 || cbcell.Items.Count <= sel)
                            break;

                        ComboItem2 item = cbcell.Items[sel] as ComboItem2;
                        if (item == null)
                            break;

                        // Choosing the asterisk item stores null, which removes the constraint on
                        // this column.
                        fixedParam[i] = item.Column;

                        // false keeps the edited choices instead of reloading them from the
                        // layout's path.
                        LoadBaseSeg(false);
                    }
                    finally { inProgressRowChanging = false; }
                }
            }
        }
    }

    /// <summary>
    /// 2次元パラメータ値
    /// </summary>
    private sealed class ComboItem2 : IComparable<ComboItem2>, IComparable
    {
        /// <summary>
        /// Null stands for no constraint.
        /// </summary>
        public ViewSettings.Caption Column;

        public ComboItem2(ViewSettings.Caption column)
        {
            this.Column = column;
        }

        public override string ToString()
        {
            // The combo width is also measured from this asterisk text.
            if (Column == null)
                return "  *  ";

            return Column.ToString();
        }

        public int CompareTo(ComboItem2 other)
        {
            // Null items sort before all others and are equal to each other; non-null items
            // compare by their caption.
            if (Column == null)
            {
                if (other.Column == null)
                    return 0;

                return -1;
            }

            if (other.Column == null)
                return 1;

            return Column.CompareTo(other.Column);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as ComboItem2);
        }
    }

    /// <summary>
    /// コンボボックスに設定する用
    /// </summary>
    private sealed class ComboItemList : ICollection, IEnumerable, IList
    {
        /// <summary>
        /// List wrapped by this IList adapter; Count, Clear, Contains, Remove and enumeration pass
        /// straight through to it.
        /// </summary>
        ItemList<ComboItem2> items;

        public ComboItemList(ItemList<ComboItem2> items)
        {
            this.items = items;
        }

        public int IndexOf(object value)
        {
            return items.iet(value as ComboItem2);
        }

        /// <summary>
        /// Insert, RemoveAt, the indexer setter and CopyTo do nothing, so the adapter only adds,
        /// reads, searches and removes.
        /// </summary>
        public void Insert(int index, object value)
        {
        }

        public void RemoveAt(int index)
        {
        }

        public object this[int index]
        {
            get
            {
                return items.ies(index);
            }
            set
            {
            }
        }

        /// <summary>
        /// Adds through ieu and returns 0 whatever position the item takes.
        /// </summary>
        public int Add(object value)
        {
            items.ieu(value as ComboItem2);
            return 0;
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(object value)
        {
            return items.Contains(value as ComboItem2);
        }

        public void CopyTo(Array array, int index)
        {
        }

        public void Remove(object value)
        {
            items.Remove(value as ComboItem2);
        }

        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// SyncRoot is the adapter itself and IsSynchronized is false; no locking happens here.
        /// </summary>
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)items).GetEnumerator();
        }
    }

}
