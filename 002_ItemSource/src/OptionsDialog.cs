using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks how a background image is fitted to the page: to the page width or height, and whether it
/// is centred (0), pinned to the top or left (1) or to the bottom or right (2). Accepted is true
/// for fitting the width, SelectedOption the alignment.
/// </summary>
internal sealed class OptionsDialog : Form
{
    private IContainer components = null;
    private GroupBox fitGroup;
    private RadioButton widthRadio;
    private RadioButton heightRadio;
    private GroupBox alignmentGroup;
    private RadioButton centerRadio;
    private RadioButton startRadio;
    private RadioButton endRadio;
    private Button okButton;
    private Button cancelButton;

    public bool Accepted;

    public int SelectedOption;

    public OptionsDialog()
    {
        InitializeComponent();
    }

    public OptionsDialog(bool fitWidth, int alignment) : this()
    {
        Accepted = fitWidth;
        SelectedOption = alignment;
        widthRadio.Checked = fitWidth;
        heightRadio.Checked = !fitWidth;
        centerRadio.Checked = alignment == 0;
        startRadio.Checked = alignment == 1;
        endRadio.Checked = alignment == 2;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        Accepted = widthRadio.Checked;
        if (startRadio.Checked)
        {
            SelectedOption = 1;
        }
        else if (endRadio.Checked)
        {
            SelectedOption = 2;
        }
        else
        {
            SelectedOption = 0;
        }
        DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.fitGroup = new System.Windows.Forms.GroupBox();
        this.widthRadio = new System.Windows.Forms.RadioButton();
        this.heightRadio = new System.Windows.Forms.RadioButton();
        this.alignmentGroup = new System.Windows.Forms.GroupBox();
        this.centerRadio = new System.Windows.Forms.RadioButton();
        this.startRadio = new System.Windows.Forms.RadioButton();
        this.endRadio = new System.Windows.Forms.RadioButton();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.fitGroup.SuspendLayout();
        this.alignmentGroup.SuspendLayout();
        this.SuspendLayout();

        this.fitGroup.Controls.Add(this.widthRadio);
        this.fitGroup.Controls.Add(this.heightRadio);
        this.fitGroup.Location = new System.Drawing.Point(12, 12);
        this.fitGroup.Size = new System.Drawing.Size(130, 72);
        this.fitGroup.TabIndex = 0;
        this.fitGroup.TabStop = false;
        this.fitGroup.Text = "合わせ方";

        this.widthRadio.AutoSize = true;
        this.widthRadio.Location = new System.Drawing.Point(12, 20);
        this.widthRadio.TabIndex = 0;
        this.widthRadio.Text = "用紙の幅";

        this.heightRadio.AutoSize = true;
        this.heightRadio.Location = new System.Drawing.Point(12, 44);
        this.heightRadio.TabIndex = 1;
        this.heightRadio.Text = "用紙の高さ";

        this.alignmentGroup.Controls.Add(this.centerRadio);
        this.alignmentGroup.Controls.Add(this.startRadio);
        this.alignmentGroup.Controls.Add(this.endRadio);
        this.alignmentGroup.Location = new System.Drawing.Point(154, 12);
        this.alignmentGroup.Size = new System.Drawing.Size(130, 96);
        this.alignmentGroup.TabIndex = 1;
        this.alignmentGroup.TabStop = false;
        this.alignmentGroup.Text = "位置";

        this.centerRadio.AutoSize = true;
        this.centerRadio.Location = new System.Drawing.Point(12, 20);
        this.centerRadio.TabIndex = 0;
        this.centerRadio.Text = "中央";

        this.startRadio.AutoSize = true;
        this.startRadio.Location = new System.Drawing.Point(12, 44);
        this.startRadio.TabIndex = 1;
        this.startRadio.Text = "上・左";

        this.endRadio.AutoSize = true;
        this.endRadio.Location = new System.Drawing.Point(12, 68);
        this.endRadio.TabIndex = 2;
        this.endRadio.Text = "下・右";

        this.okButton.Location = new System.Drawing.Point(128, 120);
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringResourceLoader.LookupString(-622429111);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OnOkClick);

        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(209, 120);
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        this.cancelButton.UseVisualStyleBackColor = true;

        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(296, 155);
        this.Controls.Add(this.fitGroup);
        this.Controls.Add(this.alignmentGroup);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.fitGroup.ResumeLayout(false);
        this.fitGroup.PerformLayout();
        this.alignmentGroup.ResumeLayout(false);
        this.alignmentGroup.PerformLayout();
        this.ResumeLayout(false);
    }
}
