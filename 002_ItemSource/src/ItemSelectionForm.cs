/*
 * A dialog that lists a layout's item paths as checkboxes, taken from either its page table or its
 * column table and optionally limited to given kinds. The OK button removes every checked path
 * from that table and reloads the list. It then flags the style as changed for that table, hides
 * the style and marks the sequence changed. The dialog stays open after OK. Its result becomes OK
 * after the first removal and is returned when the close button is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


internal sealed partial class ItemSelectionForm : Form
{
    private bool m_bFilterIsSet;
    private StyleConfig m_wbDE;
    private ItemSequence m_wbOther;
    private string[] m_strOKKind;
    private DialogResult m_dlgRes;
    public ItemSelectionForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// bFilterIsSet picks the page table over the column table for both listing and removal; a null
    /// sKind lists every path unfiltered.
    /// </summary>
    public ItemSelectionForm(bool bFilterIsSet, StyleConfig a, ItemSequence o, string[] sKind)
        : this()
    {
        m_bFilterIsSet = bFilterIsSet;
        m_wbDE = a;
        m_wbOther = o;
        m_strOKKind = sKind;
        m_dlgRes = DialogResult.Cancel;
        initSheetUnit();
    }
    private void initSheetUnit()
    {
        ViewSettings a = m_wbDE.layout;
        IEnumerable<ViewSettings.ItemPath> sheetSelectableUnits;
        if (m_bFilterIsSet)
        {
            sheetSelectableUnits = a.PageTable.GetPaths(a);
        }
        else
        {
            sheetSelectableUnits = a.ColumnTable.GetPaths(a);
        }
        listBox1.Items.Clear();
        foreach (ViewSettings.ItemPath wb1 in sheetSelectableUnits)
        {
            if (m_strOKKind != null)
            {
                if (wb1.isOKKind(m_strOKKind))
                {
                    listBox1.Items.Add(wb1);
                }
            }
            else
            {
                listBox1.Items.Add(wb1);
            }
        }
    }
    private void DlgOkButton_Click(object sender, System.EventArgs e)
    {
        CheckedListBox.CheckedItemCollection wbCheckItems = listBox1.CheckedItems;
        // With nothing checked, the click changes nothing and leaves the result as it was.
        if (wbCheckItems.Count == 0)
        {
            return;
        }
        ViewSettings wbDE = m_wbDE.layout;
        foreach (ViewSettings.ItemPath a in wbCheckItems)
        {
            if (m_bFilterIsSet)
            {
                wbDE.PageTable.Remove(a);
            }
            else
            {
                wbDE.ColumnTable.Remove(a);
            }
        }
        // Reloading after the removals drops the removed paths from the list and clears every
        // check.
        initSheetUnit();
        m_dlgRes = DialogResult.OK;
        if (m_bFilterIsSet)
        {
            m_wbDE.AddFlags(StyleConfig.StyleFlags.PageTable);
        }
        else
        {
            m_wbDE.AddFlags(StyleConfig.StyleFlags.ColumnTable);
        }
        m_wbDE.SetHidden(true);
        m_wbOther.MarkChanged();
    }

    private void DlgCancelButton_Click(System.Object sender, EventArgs e)
    {
        // Returns Cancel unless at least one OK click removed paths.
        DialogResult = m_dlgRes;
        Close();
    }

    private void m_wbAllButton_Click(System.Object sender, EventArgs e)
    {
        // Checks every listed item; this handler is wired to the hidden m_wbNoneButton.
        int i = 0;
        int iCount = listBox1.Items.Count;
        for (; i < iCount; i++)
        {
            listBox1.SetItemChecked(i, true);
        }
    }

    private void m_wbNoneButton_Click(System.Object sender, EventArgs e)
    {
        // Unchecks every listed item; this handler is wired to the hidden m_wbCheckedOff button.
        int i = 0;
        int iCount = listBox1.Items.Count;
        while (i < iCount)
        {
            listBox1.SetItemChecked(i, false);
            i++;
        }
    }

    private void listBox1_SelectedIndexChanged(System.Object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //フォーム デザイナで必要です。
    private IContainer components;
    //メモ: 以下のプロシージャはフォーム デザイナで必要です。
    //フォーム デザイナを使用して変更できます。  
    //コード エディタは使用しないでください。
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button m_wbOkButton;
    private System.Windows.Forms.Button m_wbCancelButton;
    private System.Windows.Forms.CheckedListBox listBox1;
    private System.Windows.Forms.Button m_wbNoneButton;
    /// <summary>
    /// Both bottom buttons are created hidden, so the check-all and uncheck-all handlers run only
    /// if those buttons are shown.
    /// </summary>
    private System.Windows.Forms.Button m_wbCheckedOff;
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.m_wbOkButton = new System.Windows.Forms.Button();
        this.m_wbCancelButton = new System.Windows.Forms.Button();
        this.listBox1 = new System.Windows.Forms.CheckedListBox();
        this.m_wbNoneButton = new System.Windows.Forms.Button();
        this.m_wbCheckedOff = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        //label1
        //
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(27, 53);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(292, 12);
        this.label1.TabIndex = 68;
        this.label1.Text = "選択対象とする図面枠の図面枠名にチェックマークを入れてください";
        //
        //m_wbCancelButton
        //
        this.m_wbCancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.m_wbCancelButton.Location = new System.Drawing.Point(350, 11);
        this.m_wbCancelButton.Name = "m_wbCancelButton";
        this.m_wbCancelButton.Size = new System.Drawing.Size(75, 23);
        this.m_wbCancelButton.TabIndex = 67;
        this.m_wbCancelButton.TabStop = false;
        this.m_wbCancelButton.Text = "閉じる";
        this.m_wbCancelButton.UseVisualStyleBackColor = true;
        this.m_wbCancelButton.Click += new System.EventHandler(this.DlgCancelButton_Click);
        //
        //m_wbOkButton
        //
        this.m_wbOkButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.m_wbOkButton.Location = new System.Drawing.Point(350, 48);
        this.m_wbOkButton.Name = "m_wbOkButton";
        this.m_wbOkButton.Size = new System.Drawing.Size(75, 23);
        this.m_wbOkButton.TabIndex = 66;
        this.m_wbOkButton.Text = "切換";
        this.m_wbOkButton.UseVisualStyleBackColor = true;
        this.m_wbOkButton.Click += new System.EventHandler(this.DlgOkButton_Click);
        //
        //listBox1
        //
        this.listBox1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        this.listBox1.FormattingEnabled = true;
        this.listBox1.Location = new System.Drawing.Point(8, 81);
        this.listBox1.Name = "listBox1";
        this.listBox1.Size = new System.Drawing.Size(417, 466);
        this.listBox1.TabIndex = 65;
        this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
        //
        //m_wbNoneButton
        //
        this.m_wbNoneButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.m_wbNoneButton.Location = new System.Drawing.Point(12, 525);
        this.m_wbNoneButton.Name = "m_wbNoneButton";
        this.m_wbNoneButton.Size = new System.Drawing.Size(87, 23);
        this.m_wbNoneButton.TabIndex = 69;
        this.m_wbNoneButton.Text = "全チェック外し";
        this.m_wbNoneButton.UseVisualStyleBackColor = true;
        this.m_wbNoneButton.Visible = false;
        this.m_wbNoneButton.Click += new System.EventHandler(this.m_wbAllButton_Click);
        //
        //m_wbCheckedOff
        //
        this.m_wbCheckedOff.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.m_wbCheckedOff.Location = new System.Drawing.Point(106, 525);
        this.m_wbCheckedOff.Name = "m_wbCheckedOff";
        this.m_wbCheckedOff.Size = new System.Drawing.Size(87, 23);
        this.m_wbCheckedOff.TabIndex = 70;
        this.m_wbCheckedOff.Text = "チェック項目外し";
        this.m_wbCheckedOff.UseVisualStyleBackColor = true;
        this.m_wbCheckedOff.Visible = false;
        this.m_wbCheckedOff.Click += new System.EventHandler(this.m_wbNoneButton_Click);
        //
        //frmCheckUnselectableSheet
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(432, 555);
        this.Controls.Add(this.m_wbCheckedOff);
        this.Controls.Add(this.m_wbNoneButton);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.m_wbCancelButton);
        this.Controls.Add(this.m_wbOkButton);
        this.Controls.Add(this.listBox1);
        this.Name = "frmCheckUnselectableSheet";
        this.Text = "切換";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
