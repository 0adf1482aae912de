using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for one name. The title and the starting text come from the caller; OK is enabled only
/// while the name is not blank, and the entered name is read from EnteredName.
/// </summary>
internal sealed class NameInputDialog : Form
{
    private IContainer components = null;
    private TextBox nameTextBox;
    private Button okButton;
    private Button cancelButton;

    /// <summary>
    /// The name as typed, without leading or trailing blanks; set when OK is pressed.
    /// </summary>
    public string EnteredName;

    public NameInputDialog()
    {
        InitializeComponent();
    }

    public NameInputDialog(string title, string initial) : this()
    {
        Text = title;
        EnteredName = initial;
        nameTextBox.Text = initial;
        okButton.Enabled = nameTextBox.Text.Trim().Length > 0;
    }

    private void OnNameTextChanged(object sender, EventArgs e)
    {
        okButton.Enabled = nameTextBox.Text.Trim().Length > 0;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        EnteredName = nameTextBox.Text.Trim();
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
        this.nameTextBox = new System.Windows.Forms.TextBox();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.SuspendLayout();

        this.nameTextBox.Location = new System.Drawing.Point(12, 12);
        this.nameTextBox.Size = new System.Drawing.Size(270, 19);
        this.nameTextBox.TabIndex = 0;
        this.nameTextBox.TextChanged += new System.EventHandler(this.OnNameTextChanged);

        this.okButton.Location = new System.Drawing.Point(126, 42);
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = StringResourceLoader.LookupString(-622429111);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OnOkClick);

        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(207, 42);
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        this.cancelButton.UseVisualStyleBackColor = true;

        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(294, 77);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
