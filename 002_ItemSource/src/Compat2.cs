/// <summary>
/// Holds a colour ordering, two integer bounds, a command that opens the properties dialog, and
/// that dialog. DialogLauncher builds PropertiesDialog, shows it modally and then asks the host to
/// refresh. The dialog's constructor loads the report tabs and throws if that load fails, which the
/// launcher's catch turns into a plain refresh. On close, the dialog writes its size and maximized
/// state back to the project before applying tab changes.
/// </summary>
internal static class ColorComparer {
    public static int Compare(System.Drawing.Color a, System.Drawing.Color b) {
        // Empty colours sort before any non-empty colour, and two empty colours compare equal.
        if (a.IsEmpty || b.IsEmpty) {
            if (! b.IsEmpty) return -1;
            if (! a.IsEmpty) return 1;
            return 0;
        }
        // Sorting is by the signed ARGB value, so opaque black (-16777216) sorts before fully
        // transparent white (16777215).
        return a.ToArgb().CompareTo(b.ToArgb());
    }
}

internal sealed class IntegerLimits {
    public static int IntMax = 0x7FFFFFFF;
    /// <summary>
    /// 1073741823 is half of IntMax rounded down, so twice it, 2147483646, still fits in an int.
    /// </summary>
    public static int SafeIntMax = 0x3FFFFFFF;
}

internal sealed class DialogLauncher : ListEntry {
    public DialogLauncher(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute() {
        // The host is refreshed whether the dialog closed normally or its construction or display
        // threw; any exception ends here.
        try {
            using (var frm = new PropertiesDialog(owner)) {
                frm.ShowDialog();
                owner.cru(EditorHost.ActionKind.Refresh);
            }
        }
        catch {
            owner.cru(EditorHost.ActionKind.Refresh);
        }
    }
}

internal sealed class PropertiesDialog : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;
    private ReportTabsControl tabs;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button settingsButton;
    private System.Windows.Forms.Button copyButton;
    private System.Windows.Forms.Label hintLabel;

    internal ReportBuilder settingsModel;
    private EditorHost host;

    /// <summary>
    /// Starts as OK, so closing through the window frame reports OK; only CancelDialog sets Abort.
    /// </summary>
    private System.Windows.Forms.DialogResult closeResult = System.Windows.Forms.DialogResult.OK;

    public PropertiesDialog() { InitializeComponent(); }
    public PropertiesDialog(EditorHost a) : this() {
        this.host = a;
        this.Size = this.host.GetProject().ChildWindowSize;
        if (this.host.GetProject().ChildWindowMaximized) this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        else this.WindowState = System.Windows.Forms.FormWindowState.Normal;

        settingsModel = new ReportBuilder(a);
        tabs.Initialize(this.host, this, settingsModel.Cache);
        // A false result from RunWithProgress makes the constructor throw, so the dialog is never
        // shown and DialogLauncher's catch still refreshes.
        if (this.tabs.RunWithProgress()) this.tabs.ShowLimitWarning();
        else throw new System.Exception();
    }

    protected override void Dispose(bool a) {
        if (a)
            if (this.components != null)
                this.components.Dispose();
        base.Dispose(a);
    }

    private void InitializeComponent() {
        tabs = new ReportTabsControl();
        okButton = new System.Windows.Forms.Button();
        settingsButton = new System.Windows.Forms.Button();
        copyButton = new System.Windows.Forms.Button();
        hintLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // frmAttribute
        // 
        tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        tabs.Location = new System.Drawing.Point(-1, 49);
        tabs.Name = "frmAttribute";
        tabs.Size = new System.Drawing.Size(735, 413);
        tabs.TabIndex = 0;
        // 
        // btnOk
        // 
        okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        okButton.Location = new System.Drawing.Point(647, 10);
        okButton.Name = "btnOk";
        okButton.Size = new System.Drawing.Size(75, 27);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += OnOkClick;
        // 
        // btnCancel
        // 
        settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        settingsButton.Location = new System.Drawing.Point(511, 10);
        settingsButton.Name = "btnCancel";
        settingsButton.Size = new System.Drawing.Size(75, 27);
        settingsButton.TabIndex = 4;
        settingsButton.Text = "Cancel";
        settingsButton.UseVisualStyleBackColor = true;
        settingsButton.Click += OnSettingsClick;
        // 
        // button3
        // 
        copyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        copyButton.Location = new System.Drawing.Point(34, 10);
        copyButton.Name = "button3";
        copyButton.Size = new System.Drawing.Size(77, 27);
        copyButton.TabIndex = 8;
        copyButton.Text = "Copy";
        copyButton.UseVisualStyleBackColor = true;
        copyButton.Click += OnCopyClick;
        // 
        // label1
        // 
        hintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        hintLabel.AutoSize = true;
        hintLabel.ForeColor = System.Drawing.Color.Red;
        hintLabel.Location = new System.Drawing.Point(250, 1);
        hintLabel.Name = "label1";
        hintLabel.Size = new System.Drawing.Size(255, 36);
        hintLabel.TabIndex = 10;
        hintLabel.Text = "Ctrl+Pg up    / Ctrl+page down\r\nCtrl+Home / Ctrl+End";
        // 
        // frmAttribute
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(734, 462);
        this.Controls.Add(hintLabel);
        this.Controls.Add(copyButton);
        this.Controls.Add(settingsButton);
        this.Controls.Add(okButton);
        this.Controls.Add(tabs);
        this.Name = "frmAttribute";
        this.Text = "Attribute";
        this.FormClosed += HandleFormClosed;
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    internal void CancelDialog() {
        closeResult = System.Windows.Forms.DialogResult.Abort;
        this.Close();
    }

    private void OnOkClick(object a, System.EventArgs b) {
        closeResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// The buttons only call Close, so DialogResult is taken from closeResult here; pages refresh
    /// before the size is saved and changes are applied last.
    /// </summary>
    private void HandleFormClosed(object a, System.Windows.Forms.FormClosedEventArgs b) {
        this.DialogResult = closeResult;
        tabs.RefreshPages();
        host.GetProject().ChildWindowSize = this.Size;
        host.GetProject().ChildWindowMaximized = this.WindowState == System.Windows.Forms.FormWindowState.Maximized;
        tabs.ApplyChanges();
    }

    /// <summary>
    /// The button captioned Cancel opens the pickup settings form over the shared cache and both
    /// tab label sets; it does not close this dialog.
    /// </summary>
    private void OnSettingsClick(object a, System.EventArgs b) {
        using (var frm = new PickupSettingsForm(settingsModel.Cache, host.GetStyleConfig(), tabs.GetFirstLabels(), tabs.GetSecondLabels())) {
            frm.ShowDialog();
        }
        // If any cache flag is set after the settings form closes, the tabs are rebuilt once and
        // all three flags are cleared, so the next check reacts only to new changes.
        if (settingsModel.Cache.IsModified || settingsModel.Cache.IsLoaded || settingsModel.Cache.IsStale) {
            tabs.BuildTabs();
            settingsModel.Cache.IsModified = false;
            settingsModel.Cache.IsLoaded = false;
            settingsModel.Cache.IsStale = false;
        }
    }

    private void OnCopyClick(object a, System.EventArgs b) { tabs.PaintActivePage(); }

    protected override void WndProc(ref System.Windows.Forms.Message a) {
        // Message 0x20A goes to the tabs control instead of the form's own handler; every other
        // message takes the default path.
        if (a.Msg == 0x20A) tabs.ForwardMessage(ref a);
        else base.WndProc(ref a);
    }
}
