using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GrapeCity.Win.ElTabelleSheet;

/// <summary>
/// ウィンドウ。
/// </summary>
internal sealed class ItemEditorDialog : Form
{
    private IContainer components;

    private Sheet sheet;

    private Button applyButton;

    private Button cancelButton;

    public List<ViewSettings.Caption> Items;

    private DialogResult result;

    public ItemEditorDialog()
    {
        InitializeComponent();
        ControlHelper.InitializeControls(this.Controls);
        KeyAction[] actions = new KeyAction[1];
        // Gives Return a single shortcut action on the sheet.
        actions[0] = (KeyAction)7;
        sheet.ShortCuts.Add(Keys.Return, actions);
        sheet.HighlightEditText = true;
    }

    public ItemEditorDialog(string text, Point location, Point anchor) : this()
    {
        this.Text = text;
        Point position = location;
        Rectangle workingArea = Screen.GetWorkingArea(this);
        // When the dialog would pass the right edge of the working area, it moves left so its
        // right edge sits at anchor.X. Example: width 669 at X 1500 on a 1920-wide area is too far
        // right, so X becomes anchor.X - 669.
        if (workingArea.Width < position.X + this.Width)
        {
            position.X = anchor.X - this.Width;
        }
        // Clamped so the dialog never starts off the top or left edge.
        if (position.X < 0)
        {
            position.X = 0;
        }
        if (Screen.GetWorkingArea(this).Height < position.Y + this.Height)
        {
            position.Y = anchor.Y - this.Height;
        }
        if (position.Y < 0)
        {
            position.Y = 0;
        }
        this.Location = position;
    }

    /// <summary>
    /// ウィンドウの破棄。
    /// </summary>
    /// <param name="disposing">true:マネージリソースも破棄する。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (!(this.components == null))
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// ウィンドウの初期化。
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemEditorDialog));
        sheet = new Sheet();
        applyButton = new Button();
        cancelButton = new Button();
        ((ISupportInitialize)sheet).BeginInit();
        this.SuspendLayout();
        sheet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        sheet.Data = (SheetData)resources.GetObject(StringResourceLoader.LookupString(-622449458));
        sheet.Location = new System.Drawing.Point(4, 38);
        sheet.Name = StringResourceLoader.LookupString(-622449888);
        sheet.Size = new System.Drawing.Size(662, 487);
        sheet.TabIndex = 5;
        sheet.CellNotify += new CellNotifyEventHandler(this.sheet_CellNotify);
        sheet.ValueChanged += new ValueChangedEventHandler(this.sheet_ValueChanged);
        applyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        applyButton.Location = new System.Drawing.Point(510, 4);
        applyButton.Name = StringResourceLoader.LookupString(-622445107);
        applyButton.Size = new System.Drawing.Size(75, 28);
        applyButton.TabIndex = 7;
        applyButton.Text = StringResourceLoader.LookupString(-622445534);
        applyButton.UseVisualStyleBackColor = true;
        applyButton.Click += new EventHandler(this.applyButton_Click);
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.Location = new System.Drawing.Point(591, 4);
        cancelButton.Name = StringResourceLoader.LookupString(-622454075);
        cancelButton.Size = new System.Drawing.Size(75, 28);
        cancelButton.TabIndex = 6;
        cancelButton.Text = StringResourceLoader.LookupString(-622454054);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new EventHandler(this.cancelButton_Click);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(669, 529);
        this.Controls.Add(applyButton);
        this.Controls.Add(cancelButton);
        this.Controls.Add(sheet);
        this.Name = StringResourceLoader.LookupString(-622437681);
        this.Text = StringResourceLoader.LookupString(-622438108);
        base.FormClosing += new FormClosingEventHandler(this.ItemEditorDialog_FormClosing);
        base.FormClosed += new FormClosedEventHandler(this.ItemEditorDialog_FormClosed);
        base.Load += new EventHandler(this.ItemEditorDialog_Load);
        ((ISupportInitialize)sheet).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// 初期ロード時。
    /// </summary>
    private void ItemEditorDialog_Load(object sender, EventArgs e)
    {
        // Items must be set before the dialog loads. The extra row is the empty template row used
        // for adding entries.
        sheet.MaxRows = Items.Count + 1;
        for (int row = 0; row < Items.Count; row++)
        {
            sheet.Rows[row].Height = 24;
            // Column 0 triggers removal of the row (see sheet_CellNotify), so it is enabled only
            // on real rows.
            sheet[0, row].Enabled = true;
            sheet[1, row].Text = Items[row].GetText();
            sheet[2, row].Text = Items[row].GetAlias();
            sheet[3, row].Value = (Items[row].IsBold() ? 1 : 0);
            sheet[4, row].Value = (Items[row].IsItalic() ? 1 : 0);
            RowHeadersRow header = sheet.RowHeaders.GetRow(row);
            header.AllowResize = false;
            header.HideSplitLine = true;
        }
        AddTemplateRow();
        // Nothing has been applied yet, so closing now reports Cancel.
        result = DialogResult.Cancel;
        applyButton.Enabled = false;
    }

    /// <summary>
    /// 最下行を空行として初期化する。
    /// </summary>
    private void AddTemplateRow()
    {
        int row = sheet.MaxRows - 1;
        sheet.Rows[row].Height = 24;
        // The template row cannot be removed.
        sheet[0, row].Enabled = false;
        sheet[1, row].Text = string.Empty;
        sheet[2, row].Text = string.Empty;
        sheet[3, row].Value = false;
        sheet[4, row].Value = false;
        RowHeadersRow header = sheet.RowHeaders.GetRow(row);
        header.AllowResize = false;
        header.HideSplitLine = true;
    }

    /// <summary>
    /// 「キャンセル」ボタンのコールバック。
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e) {
        Close();
    }

    /// <summary>
    /// 「適応」ボタンのコールバック。
    /// </summary>
    private void applyButton_Click(object sender, EventArgs e) {
        bool applied = this.Apply();
    }

    /// <summary>
    /// 変更して終了時。
    /// </summary>
    private void ItemEditorDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        // An enabled Apply button means there are changes not yet applied. Yes applies them and
        // stays open if that fails, No closes and discards them, and Cancel stays open.
        if (applyButton.Enabled)
        {
            DialogResult answer = MessageBox.Show(StringResourceLoader.LookupString(-622438089), StringResourceLoader.LookupString(-622450618), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                if (!this.Apply())
                {
                    e.Cancel = true;
                }
                return;
            }
            if (answer != DialogResult.No)
            {
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// 閉じた時。
    /// </summary>
    private void ItemEditorDialog_FormClosed(object sender, FormClosedEventArgs e) {
        // Reports OK if any Apply succeeded during the session, even when later edits were
        // discarded.
        DialogResult = result;
    }

    /// <summary>
    /// 適応動作。
    /// </summary>
    /// <returns>true:成功。</returns>
    private bool Apply()
    {
        List<ViewSettings.Caption> list = new List<ViewSettings.Caption>();
        // Skips the final template row.
        for (int row = 0; row < sheet.MaxRows - 1; row++)
        {
            string text = sheet[1, row].Text;
            // Rows with empty text are rejected. The message shows the 1-based row number.
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show(string.Format(StringResourceLoader.LookupString(-622438128), row + 1), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string alias = sheet[2, row].Text;
            int flag = 0;
            object value = sheet[3, row].Value;
            if (value != null)
            {
                // A value that does not parse as an integer leaves flag at 0, which counts as
                // unchecked.
                int.TryParse(value.ToString(), out flag);
            }
            bool bold = flag != 0;
            flag = 0;
            value = sheet[4, row].Value;
            if (value != null)
            {
                int.TryParse(value.ToString(), out flag);
            }
            bool italic = flag != 0;
            ViewSettings.Caption caption = new ViewSettings.Caption(text, alias, bold, italic);
            int index;
            // list gets one entry per accepted row, so index + 1 is the earlier row number shown
            // in the message.
            for (index = 0; index < list.Count; index++)
            {
                if (caption.CompareTo(list[index]) != 0)
                    continue;
                MessageBox.Show(string.Format(StringResourceLoader.LookupString(-622438077), index + 1, row + 1), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            bool found = false;
            // A matching existing entry is updated in place and kept as the same object. Anything
            // else becomes a new entry.
            for (int i = 0; i < Items.Count; i++)
            {
                if (caption.CompareTo(Items[i]) != 0)
                    continue;
                Items[i].SetAlias(alias);
                Items[i].SetBold(bold);
                Items[i].SetItalic(italic);
                list.Add(Items[i]);
                found = true;
                break;
            }
            if (!found)
            {
                list.Add(caption);
            }
        }
        // Rows the user removed are dropped, because Items becomes exactly the accepted rows.
        Items = list;
        result = DialogResult.OK;
        applyButton.Enabled = false;
        return true;
    }

    /// <summary>
    /// シートのセル通知時のハンドラ。
    /// </summary>
    private void sheet_CellNotify(object sender, CellNotifyEventArgs e)
    {
        Position position = e.Position;
        if (position.Column == 0)
        {
            // Notification 10 on column 0 removes that row.
            if (e.Name == (CellNotifyEvents)10)
            {
                sheet.RemoveRow(e.Position.Row, false);
                applyButton.Enabled = true;
            }
            return;
        }
        int column = e.Position.Column;
        bool textEdited = (column == 1 || column == 2) && e.Name == (CellNotifyEvents)0;
        bool checkEdited = (column == 3 || column == 4) && e.Name == (CellNotifyEvents)11;
        if (textEdited || checkEdited)
        {
            // Editing the template row turns it into a real row. MaxRows must grow first because
            // AddTemplateRow sets up the row at MaxRows - 1.
            if (e.Position.Row == sheet.MaxRows - 1)
            {
                sheet.MaxRows++;
                AddTemplateRow();
                sheet[0, e.Position.Row].Enabled = true;
            }
            applyButton.Enabled = true;
        }
    }

    /// <summary>
    /// シートで値の変更時のハンドラ。
    /// </summary>
    private void sheet_ValueChanged(object sender, ValueChangedEventArgs e)
    {
        if (e.Position.Column == 1)
        {
            int row = e.Position.Row;
            // Editing the text copies it into the alias and overwrites any alias typed before.
            sheet[2, row].Text = sheet[1, row].Text;
        }
    }
}
