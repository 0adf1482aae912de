/*
 * Edits a StyleConfig in a modal dialog built from two ElTabelle sheets. sheet1 holds one row per
 * CellStyles entry after the first, plus a trailing blank row, and sheet2 holds fixed rows of
 * global colours and two widths. The constructor copies the settings into the cells, double-clicks
 * on colour columns open a shared ColorDialog, and any edit sets cellChanged. set_setting writes
 * the cells back into the same StyleConfig, notifies the ItemSequence and records DialogResult.OK.
 * Closing with unapplied edits asks whether to apply them, and FormClosed then publishes the
 * recorded result.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Drawing;

internal sealed partial class SettingsForm : Form
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Style grid: columns 0 and 3 show fill and stroke colours through ForeColor, double-clicks on
    /// columns 1 and 4 pick those colours, columns 2, 5, 6 and 7 hold numbers, and column 8 holds a
    /// position in MainForm2.egf.
    /// </summary>
    private GrapeCity.Win.ElTabelleSheet.Sheet sheet1;
    private Button btAdd;
    private Button btDelete;
    /// <summary>
    /// Global grid; column 0 shows each colour through ForeColor and column 2 holds the width for
    /// rows 1 and 2.
    /// </summary>
    private GrapeCity.Win.ElTabelleSheet.Sheet sheet2;
    private Button btOK;
    private ColorDialog colorDialog1;
    /// <summary>
    /// When checked, which is the designer default, a fill colour picked in sheet1 is also copied
    /// to that row's stroke colour.
    /// </summary>
    private CheckBox cbMulti;
    private Button btFont;
    /// <summary>
    /// Return-key mapping used while no cell is being edited; LeaveEdit installs it again.
    /// </summary>
    private GrapeCity.Win.ElTabelleSheet.KeyAction[] lineKeyAction = {new GrapeCity.Win.ElTabelleSheet.KeyAction (
            GrapeCity.Win.ElTabelleSheet.Key.RowNext,
            GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
            new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner (GrapeCity.Win.ElTabelleSheet.KeyMethods.EnableInCellEditingCompleteInner)
            ), new GrapeCity.Win.ElTabelleSheet.KeyAction (
            GrapeCity.Win.ElTabelleSheet.Key.Enter,
            GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
            new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner (GrapeCity.Win.ElTabelleSheet.KeyMethods.CancelInCellEditingCompleteInner)
            )
    };
    /// <summary>
    /// Return-key mapping that EnterEdit installs for an in-cell edit; it holds the same two
    /// actions as lineKeyAction.
    /// </summary>
    private GrapeCity.Win.ElTabelleSheet.KeyAction[] dimensionKeyAction = {new GrapeCity.Win.ElTabelleSheet.KeyAction (
            GrapeCity.Win.ElTabelleSheet.Key.RowNext,
            GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
            new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner (GrapeCity.Win.ElTabelleSheet.KeyMethods.EnableInCellEditingCompleteInner)
            ), new GrapeCity.Win.ElTabelleSheet.KeyAction (
            GrapeCity.Win.ElTabelleSheet.Key.Enter,
            GrapeCity.Win.ElTabelleSheet.KeyActionType.Method,
            new GrapeCity.Win.ElTabelleSheet.KeyMethodRunner (GrapeCity.Win.ElTabelleSheet.KeyMethods.CancelInCellEditingCompleteInner)
            )
    };
    /// <summary>
    /// Object the sheets are loaded from and that set_setting writes back into.
    /// </summary>
    private StyleConfig settings;
    /// <summary>
    /// Receives MarkChanged once the settings have been applied.
    /// </summary>
    private ItemSequence scrapPainter;
    /// <summary>
    /// Set by any value change, colour pick or row removal and cleared by set_setting; FormClosing
    /// prompts only while it is true.
    /// </summary>
    private bool cellChanged;
    /// <summary>
    /// Starts as Cancel and becomes OK only when set_setting completes; FormClosed copies it into
    /// DialogResult.
    /// </summary>
    private DialogResult dialog_result;
    /// <summary>
    /// Designer constructor; the public constructor chains here so every control exists before the
    /// sheets are filled.
    /// </summary>
    private SettingsForm ()
    {
        InitializeComponent ();
    }

    /// <summary>
    /// CellStyles entry 0 is not shown: entry i goes to sheet1 row i - 1, and the row after the
    /// last entry is a blank row flagged with CellState(true). With three entries, MaxRows is 3,
    /// rows 0 and 1 show entries 1 and 2, and row 2 is blank.
    /// </summary>
    public SettingsForm(StyleConfig se, ItemSequence sp) : this()
    {
        // リストを初期化します
        settings = se;
        scrapPainter = sp;

        // Drop-down for column 8; its items are MainForm2.egf in list order with sorting off, so a
        // selection's index is the egf position that column 8 stores.
        GrapeCity.Win.ElTabelleSheet.Editors.ComboBoxEditor lineStyleEditor = new GrapeCity.Win.ElTabelleSheet.Editors.ComboBoxEditor ();
        lineStyleEditor.DropDownWidth = 0;
        lineStyleEditor.Editable = false;
        lineStyleEditor.EditMode = GrapeCity.Win.ElTabelleSheet.Editors.EditMode.Insert;
        lineStyleEditor.HighlightText = true;
        foreach (MainForm2.ToolEntry lt in MainForm2.egf)
        {
            lineStyleEditor.Items.Add (lt);
        }
        lineStyleEditor.LengthAsByte = false;
        lineStyleEditor.MaxDropDownItems = 8;
        lineStyleEditor.MaxLength = 0;
        lineStyleEditor.ShowDropDown = GrapeCity.Win.ElTabelleSheet.Editors.Visibility.Show;
        lineStyleEditor.Sorted = false;
        lineStyleEditor.SortOrder = GrapeCity.Win.ElTabelleSheet.SortOrder.Descending;
        lineStyleEditor.AutoConvert = true;
        lineStyleEditor.AllowSpace = GrapeCity.Win.ElTabelleSheet.Editors.AllowSpace.Both;
        lineStyleEditor.DropDownShadow = false;
        lineStyleEditor.ShowContextMenu = true;
        lineStyleEditor.Format = string.Empty;

        // Column 8 is selected as the cell range before the editor is assigned, which gives that
        // column the drop-down.
        sheet1.CellRange = new GrapeCity.Win.ElTabelleSheet.Range (8, 0, 8, sheet1.MaxRows, GrapeCity.Win.ElTabelleSheet.RangeStyle.Column);
        sheet1.CellEditor = lineStyleEditor;

        // Both sheets start with the idle Return mapping; EnterEdit and LeaveEdit switch it later.
        sheet1.ShortCuts.Add (Keys.Return, lineKeyAction);
        sheet1.HighlightEditText = true;

        sheet2.ShortCuts.Add (Keys.Return, lineKeyAction);
        sheet2.HighlightEditText = true;

        // Rows are read from this list here, and set_setting writes back into the list that
        // CellStyles returns.
        List<StyleConfig.CellStyle2> copyBpLines = settings.CellStyles;

        // One row per entry: skipping entry 0 frees the last row for the blank trailing row.
        sheet1.MaxRows = copyBpLines.Count;

        for (int i = 1; i < copyBpLines.Count; ++i)
        {
            // シートにテキストを入力します
            sheet1[0, i - 1].ForeColor = copyBpLines[i].FillColor;
            sheet1[0, i - 1].BackColor = settings.BackgroundColor;
            sheet1[0, i - 1].Value = new ColorCellEditor.CellState(false);
            // cel, cem and cen values below 1 are shown as 1, so an entry holding 0 is saved as 1
            // if the dialog is applied.
            sheet1[2, i - 1].Value = copyBpLines[i].cel() < 1 ? 1 : copyBpLines[i].cel();
            sheet1[3, i - 1].ForeColor = copyBpLines[i].StrokeColor;
            sheet1[3, i - 1].BackColor = System.Drawing.Color.White;
            sheet1[3, i - 1].Value = new ColorCellEditor.CellState(false);
            sheet1[5, i - 1].Value = copyBpLines[i].cem() < 1 ? 1 : copyBpLines[i].cem();
            // Weight is shown unclamped; set_setting reads it back as the offset byte.
            sheet1[6, i - 1].Value = copyBpLines[i].Weight;
            sheet1[7, i - 1].Value = copyBpLines[i].cen() < 1 ? 1 : copyBpLines[i].cen();
            // Stores the egf position whose eix equals the entry's Level, or 0 when none matches;
            // for example, Level 5 found at position 2 stores 2, and set_setting turns 2 back into
            // egf[2].eix.
            int as1 = MainForm2.egf.FindIndex ((MainForm2.ToolEntry hf) => hf.eix == copyBpLines[i].Level);
            if (as1 < 0) as1 = 0;
            sheet1[8, i - 1].Value = as1;
        }

        // 空行
        sheet1[0, copyBpLines.Count - 1].ForeColor = settings.BackgroundColor;
        sheet1[0, copyBpLines.Count - 1].BackColor = settings.BackgroundColor;
        sheet1[0, copyBpLines.Count - 1].Value = new ColorCellEditor.CellState(true);
        sheet1[2, copyBpLines.Count - 1].Value = 1;
        sheet1[3, copyBpLines.Count - 1].ForeColor = System.Drawing.Color.White;
        sheet1[3, copyBpLines.Count - 1].BackColor = System.Drawing.Color.White;
        sheet1[3, copyBpLines.Count - 1].Value = new ColorCellEditor.CellState(false);
        sheet1[5, copyBpLines.Count - 1].Value = 1;
        sheet1[6, copyBpLines.Count - 1].Value = 0;
        sheet1[7, copyBpLines.Count - 1].Value = 1;

        // sheet2 rows are 0 highlight colour, 1 PrimaryStyle fill and width, 2 SecondaryStyle fill and width,
        // 3 grid colour, 4 background colour. set_setting reads them back by the same positions.
        sheet2[0, 0].ForeColor = settings.HighlightColor;
        sheet2[0, 0].BackColor = settings.BackgroundColor;
        sheet2[0, 0].Value = new ColorCellEditor.CellState(false);

        sheet2[0, 1].ForeColor = settings.PrimaryStyle.FillColor;
        sheet2[0, 1].BackColor = settings.BackgroundColor;
        sheet2[0, 1].Value = new ColorCellEditor.CellState(false);
        sheet2[2, 1].Value = settings.PrimaryStyle.cel() < 1 ? 1 : settings.PrimaryStyle.cel();

        sheet2[0, 2].ForeColor = settings.SecondaryStyle.FillColor;
        sheet2[0, 2].BackColor = settings.BackgroundColor;
        sheet2[0, 2].Value = new ColorCellEditor.CellState(false);
        sheet2[2, 2].Value = settings.SecondaryStyle.cel() < 1 ? 1 : settings.SecondaryStyle.cel();

        sheet2[0, 3].ForeColor = settings.GridColor;
        sheet2[0, 3].BackColor = settings.BackgroundColor;
        sheet2[0, 3].Value = new ColorCellEditor.CellState(false);

        sheet2[0, 4].ForeColor = settings.BackgroundColor;
        sheet2[0, 4].BackColor = settings.BackgroundColor;
        sheet2[0, 4].Value = new ColorCellEditor.CellState(false);

        // 設定は変わっていません
        cellChanged = false;
        // Stays Cancel unless set_setting runs, so closing without applying reports Cancel.
        dialog_result = DialogResult.Cancel;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
        // Designer components are released only on an explicit dispose; base.Dispose then releases
        // the form and its controls.
        if (disposing && (components != null))
        {
            components.Dispose ();
        }
        base.Dispose (disposing);
    }

    /// <summary>
    /// Creates the controls, loads each sheet's column layout from the form's resources and wires
    /// the handlers; the Click wiring below, not the handler names, tells which action each button
    /// runs.
    /// </summary>
    private void InitializeComponent ()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (SettingsForm));
        this.sheet1 = new GrapeCity.Win.ElTabelleSheet.Sheet ();
        this.btAdd = new System.Windows.Forms.Button ();
        this.btDelete = new System.Windows.Forms.Button ();
        this.sheet2 = new GrapeCity.Win.ElTabelleSheet.Sheet ();
        this.btOK = new System.Windows.Forms.Button ();
        this.colorDialog1 = new System.Windows.Forms.ColorDialog ();
        this.cbMulti = new System.Windows.Forms.CheckBox ();
        this.btFont = new System.Windows.Forms.Button ();
        ((System.ComponentModel.ISupportInitialize)(this.sheet1)).BeginInit ();
        ((System.ComponentModel.ISupportInitialize)(this.sheet2)).BeginInit ();
        this.SuspendLayout ();
        // 
        // sheet1
        // 
        this.sheet1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.sheet1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        // Column layout and initial cells come from a serialized SheetData resource; the
        // constructor then overwrites the row count and values.
        this.sheet1.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject (StringResourceLoader.LookupString (-622449458))));
        this.sheet1.Location = new System.Drawing.Point (12, 12);
        this.sheet1.Name = StringResourceLoader.LookupString (-622449888);
        this.sheet1.Size = new System.Drawing.Size (645, 425);
        this.sheet1.TabIndex = 0;
        // Double-clicks open the colour pickers, edit start and end swap the Return mapping, and
        // any value change marks the form dirty through sheet_CellNotify.
        this.sheet1.CellNotify += new GrapeCity.Win.ElTabelleSheet.CellNotifyEventHandler (this.sheet1_CellNotify);
        this.sheet1.EnterEdit += new GrapeCity.Win.ElTabelleSheet.EnterEditEventHandler (this.sheet1_EnterEdit);
        this.sheet1.LeaveEdit += new GrapeCity.Win.ElTabelleSheet.LeaveEditEventHandler (this.sheet1_LeaveEdit);
        this.sheet1.ValueChanged += new GrapeCity.Win.ElTabelleSheet.ValueChangedEventHandler (this.sheet_CellNotify);
        // 
        // btAdd
        // 
        this.btAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btAdd.Location = new System.Drawing.Point (788, 12);
        this.btAdd.Name = StringResourceLoader.LookupString (-622449323);
        this.btAdd.Size = new System.Drawing.Size (75, 23);
        this.btAdd.TabIndex = 1;
        this.btAdd.Text = StringResourceLoader.LookupString (-622449238);
        this.btAdd.UseVisualStyleBackColor = true;
        // btAdd applies the settings at once through set_setting without closing the form.
        this.btAdd.Click += new System.EventHandler (this.btSetting_Click);
        // 
        // btDelete
        // 
        this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btDelete.Location = new System.Drawing.Point (869, 12);
        this.btDelete.Name = StringResourceLoader.LookupString (-622454075);
        this.btDelete.Size = new System.Drawing.Size (75, 23);
        this.btDelete.TabIndex = 2;
        this.btDelete.Text = StringResourceLoader.LookupString (-622454054);
        this.btDelete.UseVisualStyleBackColor = true;
        // btDelete closes the form, which passes through the FormClosing prompt.
        this.btDelete.Click += new System.EventHandler (this.btFont_Click);
        // 
        // sheet2
        // 
        this.sheet2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.sheet2.AutoSize = true;
        this.sheet2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.sheet2.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject (StringResourceLoader.LookupString (-622433772))));
        this.sheet2.Location = new System.Drawing.Point (690, 156);
        this.sheet2.Name = StringResourceLoader.LookupString (-622433690);
        this.sheet2.Size = new System.Drawing.Size (254, 112);
        this.sheet2.TabIndex = 3;
        this.sheet2.CellNotify += new GrapeCity.Win.ElTabelleSheet.CellNotifyEventHandler (this.sheet2_CellNotify);
        this.sheet2.EnterEdit += new GrapeCity.Win.ElTabelleSheet.EnterEditEventHandler (this.sheet2_EnterEdit);
        this.sheet2.LeaveEdit += new GrapeCity.Win.ElTabelleSheet.LeaveEditEventHandler (this.sheet2_LeaveEdit);
        this.sheet2.ValueChanged += new GrapeCity.Win.ElTabelleSheet.ValueChangedEventHandler (this.sheet2_ValueChanged);
        // 
        // btOK
        // 
        this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btOK.Location = new System.Drawing.Point (690, 414);
        this.btOK.Name = StringResourceLoader.LookupString (-622454489);
        this.btOK.Size = new System.Drawing.Size (123, 23);
        this.btOK.TabIndex = 4;
        this.btOK.Text = StringResourceLoader.LookupString (-622433649);
        this.btOK.UseVisualStyleBackColor = true;
        // btOK removes the last real row of sheet1 through btAdd_Click.
        this.btOK.Click += new System.EventHandler (this.btAdd_Click);
        // 
        // colorDialog1
        // 
        this.colorDialog1.AnyColor = true;
        this.colorDialog1.FullOpen = true;
        // 
        // cbMulti
        // 
        this.cbMulti.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cbMulti.AutoSize = true;
        this.cbMulti.Checked = true;
        this.cbMulti.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbMulti.Location = new System.Drawing.Point (691, 371);
        this.cbMulti.Name = StringResourceLoader.LookupString (-622433562);
        this.cbMulti.Size = new System.Drawing.Size (266, 16);
        this.cbMulti.TabIndex = 5;
        this.cbMulti.Text = StringResourceLoader.LookupString (-622433546);
        this.cbMulti.UseVisualStyleBackColor = true;
        // 
        // btFont
        // 
        this.btFont.Location = new System.Drawing.Point (801, 63);
        this.btFont.Name = StringResourceLoader.LookupString (-622434005);
        this.btFont.Size = new System.Drawing.Size (143, 23);
        this.btFont.TabIndex = 7;
        this.btFont.Text = StringResourceLoader.LookupString (-622433620);
        this.btFont.UseVisualStyleBackColor = true;
        // btFont opens MainForm2 on the same settings object.
        this.btFont.Click += new System.EventHandler (this.button1_Click);
        // 
        // SettingsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size (956, 449);
        this.Controls.Add (this.btFont);
        this.Controls.Add (this.cbMulti);
        this.Controls.Add (this.btOK);
        this.Controls.Add (this.sheet2);
        this.Controls.Add (this.btDelete);
        this.Controls.Add (this.btAdd);
        this.Controls.Add (this.sheet1);
        this.Name = StringResourceLoader.LookupString (-622434047);
        this.Text = StringResourceLoader.LookupString (-622434023);
        // FormClosing may cancel the close or apply the settings; FormClosed then copies
        // dialog_result into DialogResult.
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.SettingsForm_FormClosing);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler (this.SettingsForm_FormClosed);
        ((System.ComponentModel.ISupportInitialize)(this.sheet1)).EndInit ();
        ((System.ComponentModel.ISupportInitialize)(this.sheet2)).EndInit ();
        this.ResumeLayout (false);
        this.PerformLayout ();
    }

    /// <summary>
    /// A double-click on column 1 recolours the fill in column 0 and, with cbMulti checked, the
    /// stroke in column 3; a double-click on column 4 recolours only the stroke. A pick in the
    /// blank last row turns it into a real row and appends a fresh blank row, so the sheet always
    /// ends with one blank row. Cancelling the colour dialog changes nothing.
    /// </summary>
    private void sheet1_CellNotify (object sender, GrapeCity.Win.ElTabelleSheet.CellNotifyEventArgs e)
    {
        if (e.Position.Column == 1 && e.Name == GrapeCity.Win.ElTabelleSheet.CellNotifyEvents.DoubleClick)
        {
            // The picker opens on the current colour of the target cell.
            colorDialog1.Color = sheet1[0, e.Position.Row].ForeColor;
            if (colorDialog1.ShowDialog () == DialogResult.OK)
            {
                sheet1[0, e.Position.Row].ForeColor = colorDialog1.Color;
                if (cbMulti.Checked)
                    sheet1[3, e.Position.Row].ForeColor = colorDialog1.Color;
                // 設定を変更しました
                cellChanged = true;
                // Only the last row is the blank one; for example, with MaxRows 4, a pick in row 3
                // adds row 4.
                if (e.Position.Row + 1 == sheet1.MaxRows)
                {
                    // Clearing IsHighlighted stops background changes from repainting this cell's
                    // ForeColor, so the picked colour stays.
                    ColorCellEditor.CellState state = sheet1[0, e.Position.Row].Value as ColorCellEditor.CellState;
                    if (state != null)
                        state.IsHighlighted = false;
                    sheet1.MaxRows += 1;
                    // The new blank row takes the background from sheet2 row 4 rather than from
                    // settings, so an edited but unapplied background is used.
                    sheet1[0, e.Position.Row + 1].ForeColor = sheet2[0, 4].BackColor;
                    sheet1[0, e.Position.Row + 1].BackColor = sheet2[0, 4].BackColor;
                    sheet1[0, e.Position.Row + 1].Value = new ColorCellEditor.CellState (true);
                    sheet1[2, e.Position.Row + 1].Value = 1;
                    sheet1[3, e.Position.Row + 1].ForeColor = sheet1.ForeColor;
                    sheet1[3, e.Position.Row + 1].BackColor = System.Drawing.Color.White;
                    sheet1[3, e.Position.Row + 1].Value = new ColorCellEditor.CellState (false);
                    sheet1[5, e.Position.Row + 1].Value = 1;
                    sheet1[6, e.Position.Row + 1].Value = 0;
                    sheet1[7, e.Position.Row + 1].Value = 1;
                    // Column 8 of the new row starts at egf position 0.
                    sheet1[8, e.Position.Row + 1].Value = 0;
                }
            }
        }
        else if (e.Position.Column == 4 && e.Name == GrapeCity.Win.ElTabelleSheet.CellNotifyEvents.DoubleClick)
        {
            colorDialog1.Color = sheet1[3, e.Position.Row].ForeColor;
            if (colorDialog1.ShowDialog () == DialogResult.OK)
            {
                // 設定を変更しました
                sheet1[3, e.Position.Row].ForeColor = colorDialog1.Color;
                cellChanged = true;
                // Same blank-row promotion as the fill branch; the highlight flag lives on column
                // 0 in both cases.
                if (e.Position.Row + 1 == sheet1.MaxRows)
                {
                    ColorCellEditor.CellState state = sheet1[0, e.Position.Row].Value as ColorCellEditor.CellState;
                    if (state != null)
                        state.IsHighlighted = false;
                    sheet1.MaxRows += 1;
                    sheet1[0, e.Position.Row + 1].ForeColor = sheet2[0, 4].BackColor;
                    sheet1[0, e.Position.Row + 1].BackColor = sheet2[0, 4].BackColor;
                    sheet1[0, e.Position.Row + 1].Value = new ColorCellEditor.CellState (true);
                    sheet1[2, e.Position.Row + 1].Value = 1;
                    sheet1[3, e.Position.Row + 1].ForeColor = System.Drawing.Color.White;
                    sheet1[3, e.Position.Row + 1].BackColor = System.Drawing.Color.White;
                    sheet1[3, e.Position.Row + 1].Value = new ColorCellEditor.CellState (false);
                    sheet1[5, e.Position.Row + 1].Value = 1;
                    sheet1[6, e.Position.Row + 1].Value = 0;
                    sheet1[7, e.Position.Row + 1].Value = 1;
                    sheet1[8, e.Position.Row + 1].Value = 0;
                }
            }
        }
    }

    /// <summary>
    /// Only column 1 double-clicks react, and they recolour column 0 of the clicked row. Row 4 is
    /// the background, so picking it also repaints the BackColor of column 0 in every row of both
    /// sheets, plus the ForeColor of sheet1 cells still flagged highlighted, which keeps blank rows
    /// in the background colour.
    /// </summary>
    private void sheet2_CellNotify (object sender, GrapeCity.Win.ElTabelleSheet.CellNotifyEventArgs e)
    {
        if (e.Position.Column == 1 && e.Name == GrapeCity.Win.ElTabelleSheet.CellNotifyEvents.DoubleClick)
        {
            colorDialog1.Color = sheet2[0, e.Position.Row].ForeColor;
            if (colorDialog1.ShowDialog () == DialogResult.OK)
            {
                // 設定を変更しました
                sheet2[0, e.Position.Row].ForeColor = colorDialog1.Color;
                cellChanged = true;
                if (e.Position.Row == 4)
                {
                    // 塗り潰しの色は背景色になります
                    for (int i = 0; i < sheet1.MaxRows; ++i)
                    {
                        // 背景を変更します
                        sheet1[0, i].BackColor = colorDialog1.Color;
                        ColorCellEditor.CellState state = sheet1[0, i].Value as ColorCellEditor.CellState;
                        // Highlighted cells belong to blank rows drawn in the background colour;
                        // real rows keep their own fill.
                        if (state != null && state.IsHighlighted)
                            sheet1[0, i].ForeColor = colorDialog1.Color;
                    }
                    for (int i = 0; i < sheet2.MaxRows; ++i)
                    {
                        // 背景を変更します
                        sheet2[0, i].BackColor = colorDialog1.Color;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wired to sheet1.ValueChanged: any typed change marks the form dirty.
    /// </summary>
    private void sheet_CellNotify (object sender, GrapeCity.Win.ElTabelleSheet.ValueChangedEventArgs e)
    {
        this.cellChanged = true;
    }

    private void sheet2_ValueChanged (object sender, GrapeCity.Win.ElTabelleSheet.ValueChangedEventArgs e)
    {
        this.cellChanged = true;
    }

    /// <summary>
    /// Handler for btDelete: closing goes through SettingsForm_FormClosing, which may apply,
    /// discard or cancel.
    /// </summary>
    private void btFont_Click (object sender, EventArgs e)
    {
        Close ();
    }

    /// <summary>
    /// Handler for btAdd: applies without closing; afterwards cellChanged is false, so a later
    /// close does not prompt unless more edits follow, and the form reports OK.
    /// </summary>
    private void btSetting_Click (object sender, EventArgs e)
    {
        set_setting ();
    }

    /// <summary>
    /// Handler for btOK: removes row MaxRows - 2, the last real row, and keeps the blank trailing
    /// row. With MaxRows 1 only the blank row exists and nothing is removed. The matching list
    /// entry goes when set_setting trims CellStyles.
    /// </summary>
    private void btAdd_Click (object sender, EventArgs e)
    {
        if (sheet1.MaxRows > 1)
        {
            sheet1.RemoveRow (sheet1.MaxRows - 2, false);
            // 設定を変更しました
            cellChanged = true;
        }
    }

    /// <summary>
    /// Cancel keeps the form open, Yes applies before closing, and No closes with the settings
    /// untouched, so the form reports Cancel unless an earlier apply set OK.
    /// </summary>
    private void SettingsForm_FormClosing (object sender, FormClosingEventArgs e)
    {
        if (cellChanged)
        {
            // メッセージを出力します
            DialogResult result = MessageBox.Show("用紙枠線ダイアログで変更された設定を壁底抜け刃ダイアログに結果を反映する必要がありますか？", "用紙枠線ダイアログ終了", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);

            //何が選択されたか調べます
            if (result == DialogResult.Cancel)
            {
                //「キャンセル」が選択された時
                //フォームが閉じなくなるようにする
                e.Cancel = true;
            } else if (result == DialogResult.Yes)
            {
                // 設定
                set_setting ();
            }
        }
    }

    /// <summary>
    /// DialogResult is set from dialog_result after closing, so the caller sees OK only when
    /// set_setting ran.
    /// </summary>
    private void SettingsForm_FormClosed (object sender, FormClosedEventArgs e)
    {
        DialogResult = dialog_result;
    }

    /// <summary>
    /// Writes sheet1 row j into CellStyles entry j + 1 for every row except the blank last one,
    /// appends entries for extra rows, and then removes surplus entries so the list ends with
    /// MaxRows entries, including the untouched entry 0. It then copies the sheet2 colours and
    /// widths, records OK and notifies scrapPainter. The cursor is reset in finally even if a step
    /// throws.
    /// </summary>
    private void set_setting ()
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            List<StyleConfig.CellStyle2> copyBpLines = settings.CellStyles;
            int j;
            // Stops before MaxRows - 1, the blank row.
            for (j = 0; j < sheet1.MaxRows - 1; ++j)
            {
                // Colours are read from ForeColor, where the pickers store them, not from the cell
                // values.
                Color col1 = (Color)sheet1[0, j].ForeColor;
                int width1 = 1;
                // Each numeric cell falls back to a default when it is empty or unparsable: 1 for
                // the widths and length, 0 for the offset and the style position.
                if (sheet1[2, j].Value != null)
                {
                    if (!int.TryParse (sheet1[2, j].Value.ToString (), out width1))
                        width1 = 1;
                }
                Color col2 = (Color)sheet1[3, j].ForeColor;
                int width2 = 1;
                if (sheet1[5, j].Value != null)
                {
                    if (!int.TryParse (sheet1[5, j].Value.ToString (), out width2))
                        width2 = 1;
                }
                int offset = 0;
                if (sheet1[6, j].Value != null)
                {
                    if (!int.TryParse (sheet1[6, j].Value.ToString (), out offset))
                        offset = 0;
                }
                int lineLength = 1;
                if (sheet1[7, j].Value != null)
                {
                    if (!int.TryParse (sheet1[7, j].Value.ToString (), out lineLength))
                        lineLength = 1;
                }
                int lineStyle = 0;
                if (sheet1[8, j].Value != null)
                {
                    if (!int.TryParse (sheet1[8, j].Value.ToString (), out lineStyle))
                        lineStyle = 0;
                }
                // Turns the egf position back into its eix; a position outside egf becomes 1.
                if (0 <= lineStyle && lineStyle < MainForm2.egf.Count)
                {
                    lineStyle = MainForm2.egf[lineStyle].eix;
                } else
                    lineStyle = 1;
                // Rows beyond the list are appended one per row: each Add raises Count, so the
                // next row again meets j + 1 == Count. For example, a list of 3 with 4 real rows
                // updates entries 1 and 2 and appends entries 3 and 4.
                if (j + 1 == copyBpLines.Count)
                {
                    // 空行を追加します
                    copyBpLines.Add (
                        new StyleConfig.CellStyle2 (col1, col2,
                            (byte)(offset & 0xff), width1, width2, lineLength,
                            lineStyle));
                }
                else
                {
                    copyBpLines[j + 1].FillColor = col1;
                    copyBpLines[j + 1].StrokeColor = col2;
                    // Only the low 8 bits of the offset are kept; 300 becomes 44.
                    copyBpLines[j + 1].Weight = (byte)(offset & 0xff);
                    copyBpLines[j + 1].jdw (width1);
                    copyBpLines[j + 1].cem (width2);
                    copyBpLines[j + 1].cen (lineLength);
                    copyBpLines[j + 1].Level = lineStyle;
                }
            }
            // 古い線枠情報を消します
            while (copyBpLines.Count > sheet1.MaxRows)
                copyBpLines.RemoveAt (copyBpLines.Count - 1);

            settings.HighlightColor = sheet2[0, 0].ForeColor;
            settings.PrimaryStyle.FillColor = sheet2[0, 1].ForeColor;

            // A null width cell gives 1; the same width goes to both jdw and cem of PrimaryStyle,
            // and the same pattern follows for SecondaryStyle.
            int width;
            if (sheet2[2, 1].Value == null)
                width = 1;
            else
                int.TryParse (sheet2[2, 1].Value.ToString (), out width);
            settings.PrimaryStyle.jdw (width);
            settings.PrimaryStyle.cem (width);

            settings.SecondaryStyle.FillColor = sheet2[0, 2].ForeColor;
            int a_width;
            if (sheet2[2, 2].Value == null)
                a_width = 1;
            else
                int.TryParse (sheet2[2, 2].Value.ToString (), out a_width);
            settings.SecondaryStyle.jdw (a_width);
            settings.SecondaryStyle.cem (a_width);
            settings.GridColor = sheet2[0, 3].ForeColor;
            // The background is read from ForeColor of row 4, which the picker sets; the cells'
            // BackColor only mirrors it for display.
            settings.BackgroundColor = sheet2[0, 4].ForeColor;
            // OKで抜けます
            dialog_result = DialogResult.OK;
            // After the values are written, the Lines flag is added and the dirty flag is cleared
            // so closing no longer prompts; scrapPainter is then told the settings changed.
            settings.AddFlags (StyleConfig.StyleFlags.Lines);
            cellChanged = false;
            settings.SetHidden (true);
            scrapPainter.MarkChanged ();
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }

    }

    /// <summary>
    /// While a cell is being edited, Return uses dimensionKeyAction; the matching LeaveEdit handler
    /// restores lineKeyAction, and ShortCuts.Add is called for the same key on every edit.
    /// </summary>
    private void sheet1_EnterEdit (object sender, GrapeCity.Win.ElTabelleSheet.EnterEditEventArgs e)
    {
        this.sheet1.ShortCuts.Add (Keys.Return, this.dimensionKeyAction);
    }

    private void sheet1_LeaveEdit (object sender, GrapeCity.Win.ElTabelleSheet.LeaveEditEventArgs e)
    {
        this.sheet1.ShortCuts.Add (Keys.Return, this.lineKeyAction);
    }

    private void sheet2_EnterEdit (object sender, GrapeCity.Win.ElTabelleSheet.EnterEditEventArgs e)
    {
        this.sheet2.ShortCuts.Add (Keys.Return, this.dimensionKeyAction);
    }

    private void sheet2_LeaveEdit (object sender, GrapeCity.Win.ElTabelleSheet.LeaveEditEventArgs e)
    {
        this.sheet2.ShortCuts.Add (Keys.Return, this.lineKeyAction);
    }

    /// <summary>
    /// Handler for btFont: opens MainForm2 modally on the same StyleConfig and returns when it
    /// closes; the sheets are not reloaded afterwards.
    /// </summary>
    private void button1_Click (object sender, EventArgs e)
    {
        using (MainForm2 fm = new MainForm2 (settings))
            fm.ShowDialog (this);
    }
}
