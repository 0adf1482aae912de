/*
 * Lets the user export the given SheetSettings to a file and import them back from one. The browse
 * buttons fill the path boxes through save and open dialogs. The export and import buttons check
 * the path, call SaveConfig or LoadConfig, and report the outcome in a message box. A successful
 * import sets the public imported flag, and nothing in this form clears it again. Visible texts
 * and control names all come from StringResourceLoader lookups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 設定ファイルのエクスポート・インポート
/// </summary>
internal sealed class FileTransferForm : Form
{
    /// <summary>
    /// May be null; both export and import then return at once without any message.
    /// </summary>
    private SheetSettings settings_;
    /// <summary>
    /// Becomes true only after LoadConfig succeeds, and is never set back to false here.
    /// </summary>
    public bool imported;
    private IContainer components;
    private TextBox exportPathText_;
    private Label exportPathLabel_;
    private Button exportBrowseButton_;
    private Button exportButton_;
    private GroupBox exportGroup_;
    private GroupBox importGroup_;
    private Button importButton_;
    private Button importBrowseButton_;
    private Label importPathLabel_;
    private TextBox importPathText_;
    private Button closeButton_;

    public FileTransferForm(SheetSettings settings)
    {
        InitializeComponent();
        settings_ = settings;
    }

    private void exportBrowseButton__Click(object sender, EventArgs e)
    {
        using (var dialog = new SaveFileDialog())
        {
            dialog.Filter = StringResourceLoader.LookupString(-622416925);
            // Starts the dialog from the typed path; an empty box leaves the dialog's own default.
            if (!string.IsNullOrEmpty(exportPathText_.Text)) dialog.FileName = exportPathText_.Text;
            // Cancelling the dialog leaves the path box as it was.
            if (dialog.ShowDialog() == DialogResult.OK) exportPathText_.Text = dialog.FileName;
        }
    }

    private void exportButton__Click(object sender, EventArgs e)
    {
        if (settings_ == null) return;
        var path = exportPathText_.Text;
        // An empty path shows an information message and stops before SaveConfig is called.
        if (string.IsNullOrEmpty(path))
        {
            MessageBox.Show(
                StringResourceLoader.LookupString(-622417402),
                StringResourceLoader.LookupString(-622450618),
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return;
        }
        // A false result from SaveConfig is reported with an error icon and a caption from a
        // different lookup than the success message.
        if (!settings_.SaveConfig(path))
        {
            MessageBox.Show(
                StringResourceLoader.LookupString(-622417287),
                StringResourceLoader.LookupString(-622460626),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return;
        }
        MessageBox.Show(
            StringResourceLoader.LookupString(-622417232),
            StringResourceLoader.LookupString(-622450618),
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);
    }

    private void importBrowseButton__Click(object sender, EventArgs e)
    {
        using (var dialog = new OpenFileDialog())
        {
            // Uses the same filter lookup as the export dialog, so both dialogs offer the same
            // choices.
            dialog.Filter = StringResourceLoader.LookupString(-622416925);
            if (!string.IsNullOrEmpty(importPathText_.Text)) dialog.FileName = importPathText_.Text;
            if (dialog.ShowDialog() == DialogResult.OK) importPathText_.Text = dialog.FileName;
        }
    }

    private void importButton__Click(object sender, EventArgs e)
    {
        if (settings_ == null) return;
        var path = importPathText_.Text;
        if (string.IsNullOrEmpty(path))
        {
            MessageBox.Show(
                StringResourceLoader.LookupString(-622417251),
                StringResourceLoader.LookupString(-622450618),
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return;
        }
        // Confirms before LoadConfig; any answer other than Yes ends the handler with nothing
        // loaded.
        var result = MessageBox.Show(
            StringResourceLoader.LookupString(-622417208),
            StringResourceLoader.LookupString(-622450618),
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Information);
        if (result != DialogResult.Yes) return;
        if (!settings_.LoadConfig(path))
        {
            MessageBox.Show(
                StringResourceLoader.LookupString(-622417525),
                StringResourceLoader.LookupString(-622460626),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return;
        }
        MessageBox.Show(
            StringResourceLoader.LookupString(-622417470),
            StringResourceLoader.LookupString(-622450618),
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);
        // Reached only after LoadConfig returned true and the success message was closed.
        imported = true;
    }

    private void closeButton__Click(object sender, EventArgs e)
    {
        this.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The export and import groups use the same inner coordinates, and both share the path-label
    /// and browse-button text lookups.
    /// </summary>
    private void InitializeComponent()
    {
        this.exportPathText_ = new System.Windows.Forms.TextBox();
        this.exportPathLabel_ = new System.Windows.Forms.Label();
        this.exportBrowseButton_ = new System.Windows.Forms.Button();
        this.exportButton_ = new System.Windows.Forms.Button();
        this.exportGroup_ = new System.Windows.Forms.GroupBox();
        this.importGroup_ = new System.Windows.Forms.GroupBox();
        this.importButton_ = new System.Windows.Forms.Button();
        this.importBrowseButton_ = new System.Windows.Forms.Button();
        this.importPathLabel_ = new System.Windows.Forms.Label();
        this.importPathText_ = new System.Windows.Forms.TextBox();
        this.closeButton_ = new System.Windows.Forms.Button();
        this.exportGroup_.SuspendLayout();
        this.importGroup_.SuspendLayout();
        this.SuspendLayout();
        // 
        // exportPathText_
        // 
        this.exportPathText_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.exportPathText_.Location = new System.Drawing.Point(75, 20);
        this.exportPathText_.Name = StringResourceLoader.LookupString(-622417881);
        this.exportPathText_.Size = new System.Drawing.Size(310, 19);
        this.exportPathText_.TabIndex = 0;
        // 
        // exportPathLabel_
        // 
        this.exportPathLabel_.AutoSize = true;
        this.exportPathLabel_.Location = new System.Drawing.Point(18, 23);
        this.exportPathLabel_.Name = StringResourceLoader.LookupString(-622454091);
        this.exportPathLabel_.Size = new System.Drawing.Size(51, 12);
        this.exportPathLabel_.TabIndex = 1;
        this.exportPathLabel_.Text = StringResourceLoader.LookupString(-622416607);
        // 
        // exportBrowseButton_
        // 
        this.exportBrowseButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.exportBrowseButton_.Location = new System.Drawing.Point(391, 18);
        this.exportBrowseButton_.Name = StringResourceLoader.LookupString(-622417858);
        this.exportBrowseButton_.Size = new System.Drawing.Size(43, 23);
        this.exportBrowseButton_.TabIndex = 2;
        this.exportBrowseButton_.Text = StringResourceLoader.LookupString(-622443780);
        this.exportBrowseButton_.UseVisualStyleBackColor = true;
        this.exportBrowseButton_.Click += new System.EventHandler(this.exportBrowseButton__Click);
        // 
        // exportButton_
        // 
        this.exportButton_.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.exportButton_.Location = new System.Drawing.Point(170, 55);
        this.exportButton_.Name = StringResourceLoader.LookupString(-622417821);
        this.exportButton_.Size = new System.Drawing.Size(101, 29);
        this.exportButton_.TabIndex = 3;
        this.exportButton_.Text = StringResourceLoader.LookupString(-622417804);
        this.exportButton_.UseVisualStyleBackColor = true;
        this.exportButton_.Click += new System.EventHandler(this.exportButton__Click);
        // 
        // exportGroup_
        // 
        this.exportGroup_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.exportGroup_.Controls.Add(this.exportButton_);
        this.exportGroup_.Controls.Add(this.exportBrowseButton_);
        this.exportGroup_.Controls.Add(this.exportPathLabel_);
        this.exportGroup_.Controls.Add(this.exportPathText_);
        this.exportGroup_.Location = new System.Drawing.Point(12, 41);
        this.exportGroup_.Name = StringResourceLoader.LookupString(-622443968);
        this.exportGroup_.Size = new System.Drawing.Size(440, 100);
        this.exportGroup_.TabIndex = 4;
        this.exportGroup_.TabStop = false;
        this.exportGroup_.Text = StringResourceLoader.LookupString(-622417843);
        // 
        // importGroup_
        // 
        this.importGroup_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.importGroup_.Controls.Add(this.importButton_);
        this.importGroup_.Controls.Add(this.importBrowseButton_);
        this.importGroup_.Controls.Add(this.importPathLabel_);
        this.importGroup_.Controls.Add(this.importPathText_);
        this.importGroup_.Location = new System.Drawing.Point(12, 147);
        this.importGroup_.Name = StringResourceLoader.LookupString(-622444109);
        this.importGroup_.Size = new System.Drawing.Size(440, 100);
        this.importGroup_.TabIndex = 5;
        this.importGroup_.TabStop = false;
        this.importGroup_.Text = StringResourceLoader.LookupString(-622417826);
        // 
        // importButton_
        // 
        this.importButton_.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.importButton_.Location = new System.Drawing.Point(170, 55);
        this.importButton_.Name = StringResourceLoader.LookupString(-622417745);
        this.importButton_.Size = new System.Drawing.Size(101, 29);
        this.importButton_.TabIndex = 3;
        this.importButton_.Text = StringResourceLoader.LookupString(-622417789);
        this.importButton_.UseVisualStyleBackColor = true;
        this.importButton_.Click += new System.EventHandler(this.importButton__Click);
        // 
        // importBrowseButton_
        // 
        this.importBrowseButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.importBrowseButton_.Location = new System.Drawing.Point(391, 18);
        this.importBrowseButton_.Name = StringResourceLoader.LookupString(-622417772);
        this.importBrowseButton_.Size = new System.Drawing.Size(43, 23);
        this.importBrowseButton_.TabIndex = 2;
        this.importBrowseButton_.Text = StringResourceLoader.LookupString(-622443780);
        this.importBrowseButton_.UseVisualStyleBackColor = true;
        this.importBrowseButton_.Click += new System.EventHandler(this.importBrowseButton__Click);
        // 
        // importPathLabel_
        // 
        this.importPathLabel_.AutoSize = true;
        this.importPathLabel_.Location = new System.Drawing.Point(18, 23);
        this.importPathLabel_.Name = StringResourceLoader.LookupString(-622456703);
        this.importPathLabel_.Size = new System.Drawing.Size(51, 12);
        this.importPathLabel_.TabIndex = 1;
        this.importPathLabel_.Text = StringResourceLoader.LookupString(-622416607);
        // 
        // importPathText_
        // 
        this.importPathText_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.importPathText_.Location = new System.Drawing.Point(75, 20);
        this.importPathText_.Name = StringResourceLoader.LookupString(-622417669);
        this.importPathText_.Size = new System.Drawing.Size(310, 19);
        this.importPathText_.TabIndex = 0;
        // 
        // closeButton_
        // 
        this.closeButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton_.Location = new System.Drawing.Point(377, 12);
        this.closeButton_.Name = StringResourceLoader.LookupString(-622454075);
        this.closeButton_.Size = new System.Drawing.Size(75, 23);
        this.closeButton_.TabIndex = 6;
        this.closeButton_.Text = StringResourceLoader.LookupString(-622454054);
        this.closeButton_.UseVisualStyleBackColor = true;
        this.closeButton_.Click += new System.EventHandler(this.closeButton__Click);
        // 
        // FileTransferForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(464, 262);
        this.Controls.Add(this.closeButton_);
        this.Controls.Add(this.importGroup_);
        this.Controls.Add(this.exportGroup_);
        this.Name = StringResourceLoader.LookupString(-622417707);
        this.Text = StringResourceLoader.LookupString(-622418124);
        this.exportGroup_.ResumeLayout(false);
        this.exportGroup_.PerformLayout();
        this.importGroup_.ResumeLayout(false);
        this.importGroup_.PerformLayout();
        this.ResumeLayout(false);

    }
}
