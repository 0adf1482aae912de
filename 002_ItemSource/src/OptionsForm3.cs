/*
 * A dialog with four checkboxes, each mirroring the `Hidden` flag of one project mode: view,
 * toolbar, status and sidebar. A ticked box means the flag is clear. The constructor loads the
 * flags into the boxes. Any box change marks the form dirty and enables Apply. `ApplyChanges`
 * writes all four flags back, asks the menu generator to remove hidden strips, and clears the
 * dirty state. Closing with unapplied changes asks Yes/No/Cancel.
 */
using System;
using System.Drawing;

/// <summary>
/// 表示条件の設定フォーム
/// </summary>
internal sealed partial class OptionsForm3 : System.Windows.Forms.Form
{
    /// <summary>
    /// Set only by the public constructor, so `ApplyChanges` needs an instance built through it.
    /// </summary>
    private readonly EditorHost fHost;
    /// <summary>
    /// True once any checkbox has changed since loading or the last apply. The close prompt depends
    /// on it.
    /// </summary>
    private bool fDirty;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox chkFilterJ;
    private System.Windows.Forms.Label messageLbl;
    private System.Windows.Forms.Button applyBtn;
    private System.Windows.Forms.Button closeBtn;
    private System.Windows.Forms.CheckBox chkFilterS;
    private System.Windows.Forms.CheckBox chkFilterX;
    private System.Windows.Forms.CheckBox chkFilterY;

    private OptionsForm3()
    {
        InitializeComponent();
    }

    public OptionsForm3(EditorHost host) : this()
    {
        this.fHost = host;
        // Setting `Checked` here can raise the `CheckedChanged` handlers, which mark the form
        // dirty.
        this.chkFilterJ.Checked = (this.fHost.GetProject().ViewMode & Project.ViewAnchor.Hidden) == 0;
        this.chkFilterS.Checked = (this.fHost.GetProject().ToolbarMode & Project.ViewAnchor.Hidden) == 0;
        this.chkFilterX.Checked = (this.fHost.GetProject().StatusMode & Project.ViewAnchor.Hidden) == 0;
        this.chkFilterY.Checked = (this.fHost.GetProject().SidebarMode & Project.ViewAnchor.Hidden) == 0;
        // Resets the dirty state raised while loading, so a form opened and closed untouched shows
        // no prompt and Apply starts disabled.
        this.fDirty = false;
        this.applyBtn.Enabled = false;
    }

    private void ApplyBtn_Click(object sender, EventArgs e)
    {
        this.ApplyChanges();
    }

    private void CloseBtn_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void OptionsForm3_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        // The prompt appears only while there are unapplied changes.
        if (this.fDirty)
        {
            System.Windows.Forms.DialogResult dialogResult =
            System.Windows.Forms.MessageBox.Show(
                StringResourceLoader.LookupString(-622444830), StringResourceLoader.LookupString(-622444803), System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
            if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                // Cancel keeps the form open with its pending changes.
                e.Cancel = true;
                return;
            }
            // No falls through, so the form closes without writing any flags.
            if (dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                this.ApplyChanges();
            }
        }
    }

    ///<summary>設定値を適用</summary>
    private void ApplyChanges()
    {
        // Each mode only has its `Hidden` bit cleared or set, and all other bits are kept.
        if (this.chkFilterJ.Checked)
        {
            Project project = this.fHost.GetProject(); project.ViewMode &= ~Project.ViewAnchor.Hidden;
        }
        else
        {
            Project project = this.fHost.GetProject(); project.ViewMode |= Project.ViewAnchor.Hidden;
        }
        if (this.chkFilterY.Checked)
        {
            Project project2 = this.fHost.GetProject(); project2.SidebarMode &= ~Project.ViewAnchor.Hidden;
        }
        else
        {
            this.fHost.GetProject().SidebarMode |= Project.ViewAnchor.Hidden;
        }
        if (this.chkFilterS.Checked)
        {
            this.fHost.GetProject().ToolbarMode &= ~Project.ViewAnchor.Hidden;
        }
        else
        {
            this.fHost.GetProject().ToolbarMode |= Project.ViewAnchor.Hidden;
        }
        if (this.chkFilterX.Checked)
        {
            this.fHost.GetProject().StatusMode &= ~Project.ViewAnchor.Hidden;
        }
        else
        {
            this.fHost.GetProject().StatusMode |= Project.ViewAnchor.Hidden;
        }
        // This runs after all four flags are written, so the menu generator sees their final
        // state.
        this.fHost.MenuGenerator.RemoveHiddenStrips();
        this.fDirty = false;
        this.applyBtn.Enabled = false;
    }

    /// <summary>
    /// All four checkbox handlers do the same thing: mark the form dirty and enable Apply.
    /// </summary>
    private void ChkFilterJ_CheckedChanged(object sender, EventArgs e)
    {
        this.fDirty = true;
        this.applyBtn.Enabled = true;
    }

    private void ChkFilterS_CheckedChanged(object sender, EventArgs e)
    {
        this.fDirty = true;
        this.applyBtn.Enabled = true;
    }

    private void ChkFilterX_CheckedChanged(object sender, EventArgs e)
    {
        this.fDirty = true;
        this.applyBtn.Enabled = true;
    }

    private void ChkFilterY_CheckedChanged(object sender, EventArgs e)
    {
        this.fDirty = true;
        this.applyBtn.Enabled = true;
    }

    protected override void Dispose(bool disposing)
    {
        // `components` may be null because `InitializeComponent` never assigns it.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    ///<summary>
    /// Designer プロジェクト編集ツールでサポートされているメソッドです。
    /// このメソッドの内容を[コードエディタ]で修正しないでください。
    ///</summary>
    private void InitializeComponent()
    {
        this.chkFilterJ = new System.Windows.Forms.CheckBox();
        this.messageLbl = new System.Windows.Forms.Label();
        this.applyBtn = new System.Windows.Forms.Button();
        this.closeBtn = new System.Windows.Forms.Button();
        this.chkFilterS = new System.Windows.Forms.CheckBox();
        this.chkFilterX = new System.Windows.Forms.CheckBox();
        this.chkFilterY = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        this.chkFilterJ.AutoSize = true;
        this.chkFilterJ.Location = new System.Drawing.Point(34, 44);
        this.chkFilterJ.Name = StringResourceLoader.LookupString(-622444854);
        this.chkFilterJ.Size = new System.Drawing.Size(109, 17);
        this.chkFilterJ.TabIndex = 0;
        this.chkFilterJ.Text = StringResourceLoader.LookupString(-622445271);
        this.chkFilterJ.UseVisualStyleBackColor = true;
        this.chkFilterJ.CheckedChanged += new System.EventHandler(this.ChkFilterJ_CheckedChanged);
        this.messageLbl.AutoSize = true;
        this.messageLbl.Location = new System.Drawing.Point(52, 63);
        this.messageLbl.Name = StringResourceLoader.LookupString(-622454091);
        this.messageLbl.Size = new System.Drawing.Size(266, 48);
        this.messageLbl.TabIndex = 1;
        this.messageLbl.Text = StringResourceLoader.LookupString(-622445250);
        this.applyBtn.Location = new System.Drawing.Point(184, 12);
        this.applyBtn.Name = StringResourceLoader.LookupString(-622445107);
        this.applyBtn.Size = new System.Drawing.Size(75, 23);
        this.applyBtn.TabIndex = 12;
        this.applyBtn.Text = StringResourceLoader.LookupString(-622445534);
        this.applyBtn.UseVisualStyleBackColor = true;
        this.applyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
        this.closeBtn.Location = new System.Drawing.Point(265, 12);
        this.closeBtn.Name = StringResourceLoader.LookupString(-622454075);
        this.closeBtn.Size = new System.Drawing.Size(75, 23);
        this.closeBtn.TabIndex = 11;
        this.closeBtn.Text = StringResourceLoader.LookupString(-622454054);
        this.closeBtn.UseVisualStyleBackColor = true;
        this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
        this.chkFilterS.AutoSize = true;
        this.chkFilterS.Location = new System.Drawing.Point(34, 165);
        this.chkFilterS.Name = StringResourceLoader.LookupString(-622445521);
        this.chkFilterS.Size = new System.Drawing.Size(124, 17);
        this.chkFilterS.TabIndex = 13;
        this.chkFilterS.Text = StringResourceLoader.LookupString(-622445554);
        this.chkFilterS.UseVisualStyleBackColor = true;
        this.chkFilterS.CheckedChanged += new System.EventHandler(this.ChkFilterS_CheckedChanged);
        this.chkFilterX.AutoSize = true;
        this.chkFilterX.Location = new System.Drawing.Point(34, 208);
        this.chkFilterX.Name = StringResourceLoader.LookupString(-622445461);
        this.chkFilterX.Size = new System.Drawing.Size(118, 17);
        this.chkFilterX.TabIndex = 14;
        this.chkFilterX.Text = StringResourceLoader.LookupString(-622445496);
        this.chkFilterX.UseVisualStyleBackColor = true;
        this.chkFilterX.CheckedChanged += new System.EventHandler(this.ChkFilterX_CheckedChanged);
        this.chkFilterY.AutoSize = true;
        this.chkFilterY.Location = new System.Drawing.Point(34, 128);
        this.chkFilterY.Name = StringResourceLoader.LookupString(-622445405);
        this.chkFilterY.Size = new System.Drawing.Size(98, 17);
        this.chkFilterY.TabIndex = 15;
        this.chkFilterY.Text = StringResourceLoader.LookupString(-622445382);
        this.chkFilterY.UseVisualStyleBackColor = true;
        this.chkFilterY.CheckedChanged += new System.EventHandler(this.ChkFilterY_CheckedChanged);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(352, 273);
        this.Controls.Add(this.chkFilterY);
        this.Controls.Add(this.chkFilterX);
        this.Controls.Add(this.chkFilterS);
        this.Controls.Add(this.applyBtn);
        this.Controls.Add(this.closeBtn);
        this.Controls.Add(this.messageLbl);
        this.Controls.Add(this.chkFilterJ);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = StringResourceLoader.LookupString(-622445425);
        this.Text = StringResourceLoader.LookupString(-622445339);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsForm3_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
