/*
 * Lets the user edit a list of ViewSettings.Caption items as text and hands the edited list back
 * through Items. Load writes each item's ToString on its own line, and any later text change
 * enables the apply button, which serves as the unsaved-edits flag. OkProc splits the text,
 * rejects duplicates, reuses existing Caption objects that compare equal, and then replaces Items.
 * Closing with unsaved edits asks whether to apply them first. DialogResult is set only in
 * FormClosed from dialogResult_, so it is OK only after a successful OkProc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// ベヘル編集のためのテキスト入力
/// </summary>
internal sealed class ItemListDialog : Form
{
    private IContainer components;
    private TextBox text_;
    private Button okButton_;
    private Button cancelButton_;

    // 入力された値を戻すため
    public List<ViewSettings.Caption> Items;
    /// <summary>
    /// Carriage return, line feed and comma each end an entry, so "a,b\r\nc" yields three entries;
    /// empty pieces are dropped in OkProc.
    /// </summary>
    private readonly char[] splitSeparator_ = { '\r', '\n', ',' };

    // ダイアログステータス
    private DialogResult dialogResult_;

    /// <summary>
    /// pt is the wanted top-left corner. If the form would run past the working area's right or
    /// bottom edge, it is placed to end at cmdPt instead, then clamped at 0. Example: working width
    /// 1920, Width 350, pt.X 1700 gives 2050 &gt; 1920, so X becomes cmdPt.X - 350.
    /// </summary>
    public ItemListDialog(string title, Point pt, Point cmdPt)
    {
        InitializeComponent();
        Text = title;

        // 必要に応じてxyの値を調整する
        var ptOption = pt;
        var wa = Screen.GetWorkingArea(this);
        if (wa.Width < ptOption.X + Width) ptOption.X = cmdPt.X - Width;
        if (ptOption.X < 0) ptOption.X = 0;
        if (Screen.GetWorkingArea(this).Height < ptOption.Y + Height) ptOption.Y = cmdPt.Y - Height;
        if (ptOption.Y < 0) ptOption.Y = 0;
        Location = ptOption;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.text_ = new System.Windows.Forms.TextBox();
        this.okButton_ = new System.Windows.Forms.Button();
        this.cancelButton_ = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // text_
        // 
        this.text_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.text_.Location = new System.Drawing.Point(3, 39);
        this.text_.Multiline = true;
        this.text_.Name = "text_";
        this.text_.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.text_.Size = new System.Drawing.Size(330, 326);
        this.text_.TabIndex = 2;
        this.text_.TextChanged += new System.EventHandler(this.text_TextChanged);
        // 
        // okButton_
        // 
        this.okButton_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton_.Location = new System.Drawing.Point(177, 5);
        this.okButton_.Name = "okButton_";
        this.okButton_.Size = new System.Drawing.Size(75, 28);
        this.okButton_.TabIndex = 3;
        this.okButton_.Text = "適用(&Y)";
        this.okButton_.UseVisualStyleBackColor = true;
        this.okButton_.Click += new System.EventHandler(this.okButton__Click);
        // 
        // cancelButton_
        // 
        this.cancelButton_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton_.Location = new System.Drawing.Point(258, 5);
        this.cancelButton_.Name = "cancelButton_";
        this.cancelButton_.Size = new System.Drawing.Size(75, 28);
        this.cancelButton_.TabIndex = 1;
        this.cancelButton_.Text = "キャンセル(&C)";
        this.cancelButton_.UseVisualStyleBackColor = true;
        this.cancelButton_.Click += new System.EventHandler(this.cancelButton__Click);
        // 
        // CircularArraySetting
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(336, 373);
        this.Controls.Add(this.okButton_);
        this.Controls.Add(this.cancelButton_);
        this.Controls.Add(this.text_);
        this.Name = "CircularArraySetting";
        this.Text = "ベヘルの編集";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CircularArraySetting_FormClosing);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CircularArraySetting_FormClosed);
        this.Load += new System.EventHandler(this.CircularArraySetting_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    /// <summary>
    /// Items must be assigned before the form loads; foreach over a null list throws here.
    /// </summary>
    void CircularArraySetting_Load(object sender, EventArgs e)
    {
        var sb = new StringBuilder();
        foreach (var current in this.Items)
        {
            sb.Append(current.ToString());
            sb.Append("\r\n");
        }
        this.text_.Text = sb.ToString();
        // Until an apply succeeds, closing reports Cancel.
        dialogResult_ = DialogResult.Cancel;
        // Must follow the Text assignment, because that assignment raises TextChanged and would
        // otherwise leave the form marked as edited.
        okButton_.Enabled = false;
    }

    private void cancelButton__Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void okButton__Click(object sender, EventArgs e)
    {
        OkProc();
    }
    void CircularArraySetting_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (okButton_.Enabled)
        {
            var result = MessageBox.Show(
                "編集中の項目が保存されていません\r\n" +
                "項目を登録しますか？",
                "ベヘルの編集",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);
            // Yes applies the edits but keeps the form open if OkProc rejects them; Cancel or
            // closing the box also keeps the form open.
            if (result == DialogResult.Yes)
            {
                // 登録OK
                if (!OkProc()) e.Cancel = true;
            }
            else if (result == DialogResult.No)
            {
                // 登録しない
            }
            else
            {
                // 閉じない
                e.Cancel = true;
            }
        }
    }

    void CircularArraySetting_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Applying and then pressing cancel still yields OK, because dialogResult_ already holds
        // OK.
        this.DialogResult = this.dialogResult_;
    }
    /// <summary>
    /// Builds a new list and swaps it into Items only when no duplicate is found, so a rejected
    /// edit leaves Items untouched. lineNumber counts split entries, not text lines, because empty
    /// pieces were removed.
    /// </summary>
    bool OkProc()
    {
        var splitText = this.text_.Text.Split(this.splitSeparator_, StringSplitOptions.RemoveEmptyEntries);
        var newItems = new List<ViewSettings.Caption>();
        var lineNumber = -1;
        foreach (var split in splitText)
        {
            ++lineNumber;
            if (!string.IsNullOrEmpty(split))
            {
                var caption = new ViewSettings.Caption(split, null, false, false);
                for (var i = 0; i < newItems.Count; ++i)
                {
                    // i + 1 is the position of the earlier entry and lineNumber + 1 that of the
                    // new one. Example: "a,b,a" reports entry 1 against entry 3.
                    if (caption.CompareTo(newItems[i]) == 0)
                    {
                        MessageBox.Show(
                            $"{(i + 1)}行目 の BehelAPPがリストと重複しています。\r\n" +
                            $"{(lineNumber + 1)}の行\r\n" +
                            $"リストのクリア、もしくは修正を行って下さい。",
                            "ベヘルの編集",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return false;
                    }
                }
                // 現在値を取得しておきたい
                var currentValue = false;
                // An existing item that compares equal is kept instead of the new Caption, so its
                // other data survives the edit; only new text gets a fresh Caption.
                for (var i = 0; i < this.Items.Count; ++i)
                {
                    if (caption.CompareTo(this.Items[i]) == 0)
                    {
                        newItems.Add(this.Items[i]);
                        currentValue = true;
                        break;
                    }
                }
                if (!currentValue) newItems.Add(caption);
            }
        }
        this.Items = newItems;
        dialogResult_ = DialogResult.OK;
        // Clears the unsaved-edits flag so that closing no longer prompts.
        okButton_.Enabled = false;
        return true;
    }

    void text_TextChanged(object sender, EventArgs e)
    {
        this.okButton_.Enabled = true;
    }

}
