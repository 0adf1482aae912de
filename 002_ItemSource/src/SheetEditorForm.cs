/*
 * Edits a header row and ten entry rows of title or subtitle layout settings in a grid sheet, then
 * writes them back into a StyleConfig. The constructor takes the chosen mode's arrays from the
 * layout and loads them into the sheet. Cell events mark the form modified or open caption
 * dialogs, whose results wait per row until ApplyChanges copies everything back and flags the
 * config and sequence as changed. DialogResult becomes OK only if an apply happened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;

internal sealed class SheetEditorForm : Form {
    private bool subtitleMode;

    /// <summary>
    /// These are the layout's own arrays for the chosen mode, so writes in ApplyChanges land in the
    /// layout; indexes 0..9 match sheet rows 1..10.
    /// </summary>
    private bool[] enabledFlags;
    private string[] texts;
    private bool[] checkFlags;
    private int[] orders;
    private ItemList<ViewSettings.Caption>[] captionLists;
    /// <summary>
    /// Read through layout properties, so ApplyChanges assigns new values back through those same
    /// properties.
    /// </summary>
    private bool showHeader;
    private ItemList<ViewSettings.Caption> headerCaptions;

    /// <summary>
    /// Pending caption edits by sheet row: slot 0 is the header row and slots 1..10 the entry rows;
    /// null means no unapplied edit.
    /// </summary>
    private List<ViewSettings.Caption>[] editedCaptions;
    private StyleConfig styleConfig;

    private ItemSequence sequence;
    private bool modified;
    /// <summary>
    /// Starts as Cancel and becomes OK on any apply; FormClosed copies it to DialogResult, so it
    /// stays OK even if later edits are discarded.
    /// </summary>
    private DialogResult result;

    private System.ComponentModel.IContainer components;
    private Sheet sheet;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button applyButton;

    public SheetEditorForm() {
        InitializeComponent();
        ControlHelper.InitializeControls(Controls);
        sheet.ShortCuts.Add(Keys.Return, new KeyAction[] { KeyAction.ActivateNextCell });
        sheet.HighlightEditText = true;
    }

    public SheetEditorForm(bool isSubtitle, StyleConfig settings, ItemSequence itemSequence): this() {
        subtitleMode = isSubtitle;
        styleConfig = settings;
        sequence = itemSequence;
        if(subtitleMode) {
            enabledFlags = styleConfig.layout.subtitleHasValue;
            texts = styleConfig.layout.subtitleTexts;
            captionLists = styleConfig.layout.subtitleCaptionLists;
            headerCaptions = styleConfig.layout.SubtitleCaptions;
            showHeader = styleConfig.layout.ShowSubtitle;
            checkFlags = styleConfig.layout.subtitleAscending;
            orders = styleConfig.layout.subtitleSortOrders;
        } else {
            enabledFlags = styleConfig.layout.titleHasValue;
            texts = styleConfig.layout.titleTexts;
            captionLists = styleConfig.layout.titleCaptionLists;
            headerCaptions = styleConfig.layout.TitleCaptions;
            showHeader = styleConfig.layout.ShowTitle;
            checkFlags = styleConfig.layout.titleAscending;
            orders = styleConfig.layout.titleSortOrders;
        }

        // ranks starts as a copy of orders, so rows after the first disabled one keep their raw
        // order value.
        var ranks = new int[10];
        int b;
        for(b = 0; b < 10; b++) {
            ranks[b] = orders[b];
        }
        // Each pass ranks the leading enabled rows whose order equals i, then moves i to the
        // smallest order above it, giving dense ranks with ties in row order. For orders {30, 10,
        // 30}: i=0 finds 10; i=10 ranks row 1 as 1; i=30 ranks rows 0 and 2 as 2 and 3. Negative
        // orders never match.
        int counter = 1;
        for(int i = 0; ; ) {
            var j = int.MaxValue;
            for(b = 0; b < 10; b++) {
                if(!enabledFlags[b]) {
                    break;
                }
                if(i == orders[b]) {
                    ranks[b] = counter++;
                } else if(i < orders[b] && j > orders[b]) {
                    j = orders[b];
                }
            }
            i = j;
            if(j == int.MaxValue) {
                break;
            }
        }
        editedCaptions = new List<ViewSettings.Caption>[11];

        sheet[4, 0].Value = showHeader ? 1 : 0;
        var add = true;
        for(var i = 0; i < 10; i++) {
            var r = i + 1;
            sheet[1, r].Text = texts[i];
            sheet[4, r].Value = checkFlags[i] ? 1 : 0;
            // Orders outside 1..99999, zero included, show the row's position instead of the
            // computed rank.
            if(0 < orders[i] && orders[i] <= 99999) {
                sheet[5, r].Value = ranks[i];
            } else {
                sheet[5, r].Value = i + 1;
            }
            sheet[0, r].Enabled = true;
            // add turns false at the first disabled row, so only the leading run loads checked; an
            // enabled row after a gap loads unchecked.
            if(add && enabledFlags[i]) {
                sheet[0, r].Value = 1;
            } else {
                add = false;
                sheet[0, r].Value = 0;
            }
        }
        modified = false;

        result = DialogResult.Cancel;
    }

    /// <summary>
    /// Routes notifications by column: active-cell moves in columns 0 and 4 and value changes in
    /// columns 1 and 5 mark the form modified, and picker requests in columns 2 and 3 open caption
    /// dialogs.
    /// </summary>
    private void OnSheetCellNotify(object sender, CellNotifyEventArgs e) {
        if(e.Position.Column == 0) {
            if(e.Name == CellNotifyEvents.ActiveCellMoved) {
                sheet.ActivePosition = new Position(0, e.Position.Row);
                var v = 0;
                if(sheet.ActiveCell.Value != null) {
                    int.TryParse(sheet.ActiveCell.Value.ToString(), out v);
                }
                // Keeps checked rows a leading run: unchecking a row clears every row below it,
                // and checking one checks every row from 1 up to it. An empty or unparsable cell
                // counts as unchecked.
                if(v == 0) {
                    var p = e.Position;
                    for(var r = p.Row + 1; r < 11; r++) {
                        sheet[0, r].Value = 0;
                    }
                } else {
                    for(var r = 1; r < e.Position.Row; r++) {
                        sheet[0, r].Value = 1;
                    }
                }
                modified = true;
                return;
            }
        }
        if(e.Position.Column == 1 && e.Name == CellNotifyEvents.ValueChanged) {
            modified = true;
            return;
        }
        if(e.Position.Column == 2 && e.Name == CellNotifyEvents.PickerSpawning) {
            var c = sheet[2, e.Position.Row];
            var rect = sheet.RangeToRectangle(new Range(2, e.Position.Row, 2, e.Position.Row));
            using(var dialog = new ItemListDialog(StringResourceLoader.LookupString(-622438006), sheet.PointToScreen(new Point(rect.Left, rect.Bottom)), sheet.PointToScreen(new Point(rect.Left, rect.Top)))) {
                // An unapplied edit for the row reopens as it is; otherwise the dialog gets
                // Clone() results of the row's current captions, row 0 from the header list and
                // row n from captionLists[n - 1].
                if(editedCaptions[e.Position.Row] != null) {
                    dialog.Items = editedCaptions[e.Position.Row];
                } else {
                    dialog.Items = new List<ViewSettings.Caption>();
                    ItemList<ViewSettings.Caption> source;
                    if(e.Position.Row == 0) {
                        source = headerCaptions;
                    } else {
                        source = captionLists[e.Position.Row - 1];
                    }
                    foreach(var caption in source) {
                        dialog.Items.Add(caption.Clone());
                    }
                }
                if(dialog.ShowDialog(this) == DialogResult.OK) {
                    // Kept until ApplyChanges; a dialog that is not confirmed leaves any earlier
                    // pending edit in place.
                    editedCaptions[e.Position.Row] = dialog.Items;
                    modified = true;
                }
            }
            Activate();
            return;
        }
        // Same flow as column 2 with a different dialog; both use the row's one editedCaptions
        // slot, so each opens the other's pending edit.
        if(e.Position.Column == 3 && e.Name == CellNotifyEvents.PickerSpawning) {
            var c = sheet[3, e.Position.Row];
            var rect = sheet.RangeToRectangle(new Range(3, e.Position.Row, 3, e.Position.Row));
            using(var dialog = new ItemEditorDialog(StringResourceLoader.LookupString(-622437985), sheet.PointToScreen(new Point(rect.Left, rect.Bottom)), sheet.PointToScreen(new Point(rect.Left, rect.Top)))) {
                if(editedCaptions[e.Position.Row] != null) {
                    dialog.Items = editedCaptions[e.Position.Row];
                } else {
                    dialog.Items = new List<ViewSettings.Caption>();
                    ItemList<ViewSettings.Caption> source;
                    if(e.Position.Row == 0) {
                        source = headerCaptions;
                    } else {
                        source = captionLists[e.Position.Row - 1];
                    }
                    foreach(var caption in source) {
                        dialog.Items.Add(caption.Clone());
                    }
                }
                if(dialog.ShowDialog(this) == DialogResult.OK) {
                    editedCaptions[e.Position.Row] = dialog.Items;
                    modified = true;
                }
            }
            Activate();
            return;
        }
        if(e.Position.Column == 4 && e.Name == CellNotifyEvents.ActiveCellMoved) {
            modified = true;
            return;
        }
        if(e.Position.Column == 5 && e.Name == CellNotifyEvents.ValueChanged) {
            modified = true;
            return;
        }
    }

    private void OnApplyClick(object sender, EventArgs e) {
        ApplyChanges();
    }

    private void OnCancelClick(object sender, EventArgs e) {
        Close();
    }

    /// <summary>
    /// With unsaved edits, Yes applies and then closes, No closes without applying, and Cancel
    /// keeps the form open; the cancel button's Close also passes through here.
    /// </summary>
    private void HandleFormClosing(object sender, FormClosingEventArgs e) {
        if(modified) {
            var dr = MessageBox.Show(StringResourceLoader.LookupString(-622454641), StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if(dr == DialogResult.Cancel) {
                e.Cancel = true;
                return;
            }
            if(dr == DialogResult.Yes) {
                ApplyChanges();
            }
        }
    }

    private void HandleFormClosed(object sender, FormClosedEventArgs e) {
        DialogResult = result;
    }

    /// <summary>
    /// Copies every sheet value back into the layout and merges edited captions; the apply button
    /// calls it without closing the form.
    /// </summary>
    private void ApplyChanges() {
        var value = 0;
        var cellValue = sheet[4, 0].Value;
        if(cellValue != null) {
            // int.TryParse leaves 0 on failure, so an unparsable header cell reads as unchecked.
            int.TryParse(cellValue.ToString(), out value);
        }
        showHeader = value == 0 ? false : true;
        if(subtitleMode) {
            styleConfig.layout.ShowSubtitle = showHeader;
        } else {
            styleConfig.layout.ShowTitle = showHeader;
        }
        // The new list holds only the edited captions, in their edited order. When previous.ier
        // gives an existing caption, that object takes the edited alias, bold and italic and goes
        // in through ieu in place of the edited one. Clearing the slot afterwards means a later
        // apply without a new edit leaves this list alone.
        if(editedCaptions[0] != null) {
            var previous = headerCaptions;
            headerCaptions = new ItemList<ViewSettings.Caption>();
            foreach(var edited in editedCaptions[0]) {
                ViewSettings.Caption existing;
                if(previous.ier(edited, out existing)) {
                    existing.SetAlias(edited.GetAlias());
                    existing.SetBold(edited.IsBold());
                    existing.SetItalic(edited.IsItalic());
                    headerCaptions.ieu(existing);
                } else {
                    headerCaptions.ieu(edited);
                }
            }
            if(subtitleMode) {
                styleConfig.layout.SubtitleCaptions = headerCaptions;
            } else {
                styleConfig.layout.TitleCaptions = headerCaptions;
            }
            editedCaptions[0] = null;
        }
        
        for(var i = 0; i < 10; i++) {
            var r = i + 1;

            texts[i] = sheet[1, r].Text;

            value = 0;
            cellValue = sheet[4, r].Value;
            if(cellValue != null) {
                int.TryParse(cellValue.ToString(), out value);
            }
            checkFlags[i] = value == 0 ? false : true;

            // The order falls back to 1 only for an empty cell; an unparsable value becomes 0,
            // because TryParse overwrites it.
            value = 1;
            cellValue = sheet[5, r].Value;
            if(cellValue != null) {
                int.TryParse(cellValue.ToString(), out value);
            }
            orders[i] = value;
            value = 0;
            cellValue = sheet[0, r].Value;
            if(cellValue != null) {
                int.TryParse(cellValue.ToString(), out value);
            }
            enabledFlags[i] = value == 0 ? false : true;

            if(editedCaptions[i + 1] != null) {
                var previous = captionLists[i];
                // Replacing the slot changes the layout's array directly, unlike the header list,
                // which needs the property set above.
                captionLists[i] = new ItemList<ViewSettings.Caption>();
                foreach(var edited in editedCaptions[i + 1]) {
                    if(previous.ier(edited, out ViewSettings.Caption existing)) {
                        existing.SetAlias(edited.GetAlias());
                        existing.SetBold(edited.IsBold());
                        existing.SetItalic(edited.IsItalic());
                        captionLists[i].ieu(existing);
                    } else {
                        captionLists[i].ieu(edited);
                    }
                }
                editedCaptions[i + 1] = null;
            }
        }
        styleConfig.layout.ClearSection(subtitleMode ? ViewSettings.SeriesKind.BCCD : ViewSettings.SeriesKind.BCEI);

        // Resetting modified lets the form close right after an apply without a prompt.
        result = DialogResult.OK;
        styleConfig.AddFlags(subtitleMode ? StyleConfig.StyleFlags.BccMode : StyleConfig.StyleFlags.ToMode);
        modified = false;
        styleConfig.SetHidden(true);
        sequence.MarkChanged();
    }

    protected override void Dispose(bool disposing) {
        if(disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the sheet and both buttons; the sheet's cell data comes from the form's resources,
    /// and CellNotify is wired to OnSheetCellNotify.
    /// </summary>
    private void InitializeComponent() {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetEditorForm));
        this.sheet = new GrapeCity.Win.ElTabelleSheet.Sheet();
        this.cancelButton = new System.Windows.Forms.Button();
        this.applyButton = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.sheet)).BeginInit();
        this.SuspendLayout();
        // 
        // sheet
        // 
        this.sheet.AutoSize = true;
        this.sheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.sheet.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject(StringResourceLoader.LookupString(-622449458))));
        this.sheet.Location = new System.Drawing.Point(14, 41);
        this.sheet.Name = StringResourceLoader.LookupString(-622449888);
        this.sheet.Size = new System.Drawing.Size(641, 286);
        this.sheet.TabIndex = 0;
        this.sheet.CellNotify += new GrapeCity.Win.ElTabelleSheet.CellNotifyEventHandler(this.OnSheetCellNotify);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(580, 7);
        this.cancelButton.Name = StringResourceLoader.LookupString(-622454075);
        this.cancelButton.Size = new System.Drawing.Size(75, 28);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = StringResourceLoader.LookupString(-622454054);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // applyButton
        // 
        this.applyButton.Location = new System.Drawing.Point(499, 7);
        this.applyButton.Name = StringResourceLoader.LookupString(-622449323);
        this.applyButton.Size = new System.Drawing.Size(75, 28);
        this.applyButton.TabIndex = 2;
        this.applyButton.Text = StringResourceLoader.LookupString(-622449238);
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Click += new System.EventHandler(this.OnApplyClick);
        // 
        // SheetEditorForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(668, 339);
        this.Controls.Add(this.applyButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.sheet);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = StringResourceLoader.LookupString(-622437908);
        this.Text = StringResourceLoader.LookupString(-622454686);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HandleFormClosed);
        ((System.ComponentModel.ISupportInitialize)(this.sheet)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
