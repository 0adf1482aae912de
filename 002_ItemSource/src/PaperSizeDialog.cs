internal sealed partial class PaperSizeDialog : System.Windows.Forms.Form {
    /// <summary>
    /// Presets are stored as width by height with the longer side first, matching the ISO 216 A0 to
    /// A4 sizes in millimetres; the constructor compares against them by exact equality.
    /// </summary>
    public static readonly System.Drawing.Size PaperA0Landscape = new System.Drawing.Size(1189, 841);
    public static readonly System.Drawing.Size PaperA1Landscape = new System.Drawing.Size(841, 594);
    public static readonly System.Drawing.Size PaperA2Landscape = new System.Drawing.Size(594, 420);
    public static readonly System.Drawing.Size PaperA3Landscape = new System.Drawing.Size(420, 297);
    public static readonly System.Drawing.Size PaperA4Landscape = new System.Drawing.Size(297, 210);

    /// <summary>
    /// Holds the size passed in until OK replaces it; Cancel leaves the incoming value unchanged.
    /// </summary>
    public System.Drawing.Size SelectedSize;

    /// <summary>
    /// Screen point the dialog is placed against in OnFormLoad; a negative X or Y keeps the default
    /// position.
    /// </summary>
    private System.Drawing.Point anchorPoint;
    private bool openBelow;
    /// <summary>
    /// Set while the constructor fills the controls, so OnSizeSelected ignores the
    /// SelectedIndexChanged events this raises.
    /// </summary>
    private bool updating;

    public PaperSizeDialog() {
        InitializeComponent();
    }

    /// <summary>
    /// The incoming size picks a combo entry by exact match: (297, 210) selects index 5 and locks
    /// both inputs, while (500, 300) matches no preset, so it selects index 0 and leaves the inputs
    /// editable.
    /// </summary>
    public PaperSizeDialog(System.Drawing.Point a, bool b, System.Drawing.Size c) : this() {
        this.SelectedSize = c;
        this.anchorPoint = a;
        this.openBelow = b;

        try {
            this.updating = true;
            if (this.SelectedSize == PaperA0Landscape) {
                this.sizeCombo.SelectedIndex = 1;
                this.widthInput.Enabled = false;
                this.heightInput.Enabled = false;
            }
            else if (this.SelectedSize == PaperA1Landscape) {
                this.sizeCombo.SelectedIndex = 2;
                this.widthInput.Enabled = false;
                this.heightInput.Enabled = false;
            }
            else if (this.SelectedSize == PaperA2Landscape) {
                this.sizeCombo.SelectedIndex = 3;
                this.widthInput.Enabled = false;
                this.heightInput.Enabled = false;
            }
            else if (this.SelectedSize == PaperA3Landscape) {
                this.sizeCombo.SelectedIndex = 4;
                this.widthInput.Enabled = false;
                this.heightInput.Enabled = false;
            }
            else if (this.SelectedSize == PaperA4Landscape) {
                this.sizeCombo.SelectedIndex = 5;
                this.widthInput.Enabled = false;
                this.heightInput.Enabled = false;
            }
            else {
                this.sizeCombo.SelectedIndex = 0;
                this.widthInput.Enabled = true;
                this.heightInput.Enabled = true;
            }
            // The inputs show the incoming size even for a preset; NumericUpDown throws for values
            // outside 1 to 999999, and the finally block still clears updating.
            this.widthInput.Value = this.SelectedSize.Width;
            this.heightInput.Value = this.SelectedSize.Height;
        }
        finally {
            this.updating = false;
        }
    }

    private void OnFormLoad(object a, System.EventArgs b) {
        if (this.anchorPoint.X >= 0 && this.anchorPoint.Y >= 0) {
            // The right edge always lands on the anchor X. With anchor (800, 400) and a 300 by 150
            // form, it opens at (500, 400) below or (500, 250) above.
            if (this.openBelow) this.Location = new System.Drawing.Point(this.anchorPoint.X - this.Width, this.anchorPoint.Y);
            else this.Location = new System.Drawing.Point(this.anchorPoint.X - this.Width, this.anchorPoint.Y - this.Height);
        }
    }

    private void OnSizeSelected(object a, System.EventArgs e) {
        // Returning early lets the constructor alone decide the control state while it sets the
        // combo.
        if (this.updating) return;
        var it = this.sizeCombo.SelectedIndex;
        switch (it) {
            case 1:
                {
                    var temp = PaperA0Landscape;
                    this.widthInput.Enabled = false;
                    this.heightInput.Enabled = false;
                    this.widthInput.Value = temp.Width;
                    this.heightInput.Value = temp.Height;
                }
                break;
            case 2:
                {
                    var temp = PaperA1Landscape;
                    this.widthInput.Enabled = false;
                    this.heightInput.Enabled = false;
                    this.widthInput.Value = temp.Width;
                    this.heightInput.Value = temp.Height;
                }
                break;
            case 3:
                {
                    var temp = PaperA2Landscape;
                    this.widthInput.Enabled = false;
                    this.heightInput.Enabled = false;
                    this.widthInput.Value = temp.Width;
                    this.heightInput.Value = temp.Height;
                }
                break;
            case 4:
                {
                    var temp = PaperA3Landscape;
                    this.widthInput.Enabled = false;
                    this.heightInput.Enabled = false;
                    this.widthInput.Value = temp.Width;
                    this.heightInput.Value = temp.Height;
                }
                break;
            case 5:
                {
                    var temp = PaperA4Landscape;
                    this.widthInput.Enabled = false;
                    this.heightInput.Enabled = false;
                    this.widthInput.Value = temp.Width;
                    this.heightInput.Value = temp.Height;
                }
                break;
            // Index 0, or -1 with nothing selected, only unlocks the inputs and keeps the numbers
            // they already show, so a custom size starts from the last preset.
            default:
                this.widthInput.Enabled = true;
                this.heightInput.Enabled = true;
                break;
        }

    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it, and SelectedSize keeps the value passed in.
    /// </summary>
    private void OnCancelClick(object a, System.EventArgs b) { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; }

    private void OnOkClick(object a, System.EventArgs e) {
        // Preset entries take the stored constant rather than reading the inputs.
        switch (sizeCombo.SelectedIndex) {
            case 1:
                SelectedSize = PaperA0Landscape;
                break;
            case 2:
                SelectedSize = PaperA1Landscape;
                break;
            case 3:
                SelectedSize = PaperA2Landscape;
                break;
            case 4:
                SelectedSize = PaperA3Landscape;
                break;
            case 5:
                SelectedSize = PaperA4Landscape;
                break;
            default:
                // The decimal input values are cast to int; their 1 to 999999 limits keep both
                // sides positive and within int range.
                SelectedSize = new System.Drawing.Size((int)widthInput.Value, (int)heightInput.Value);
                break;
        }
        // Setting DialogResult closes the modal form, and the caller then reads SelectedSize.
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox sizeCombo;
    private System.Windows.Forms.Label sizeLabel;
    private System.Windows.Forms.NumericUpDown widthInput;
    private System.Windows.Forms.NumericUpDown heightInput;
    private System.Windows.Forms.Label timesLabel;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button cancelButton;

    protected override void Dispose(bool a) {
        if (a)
            if (this.components != null)
                this.components.Dispose();
        base.Dispose(a);
    }

    /// <summary>
    /// The combo items are listed in the order the constructor and both handlers index them: entry
    /// 0 is the custom size and entries 1 to 5 are A0 to A4. Both inputs start at 999999 until the
    /// constructor overwrites them.
    /// </summary>
    private void InitializeComponent() {
        this.sizeCombo = new System.Windows.Forms.ComboBox();
        this.sizeLabel = new System.Windows.Forms.Label();
        this.widthInput = new System.Windows.Forms.NumericUpDown();
        this.heightInput = new System.Windows.Forms.NumericUpDown();
        this.timesLabel = new System.Windows.Forms.Label();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.widthInput)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.heightInput)).BeginInit();
        this.SuspendLayout();
        // 
        // sizeCombo
        // 
        this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sizeCombo.FormattingEnabled = true;
        this.sizeCombo.Items.AddRange(new object[] {
            "ユーザー定義",
            "A0横",
            "A1横",
            "A2横",
            "A3横",
            "A4横"});
        this.sizeCombo.Location = new System.Drawing.Point(98, 48);
        this.sizeCombo.Name = "fte";
        this.sizeCombo.Size = new System.Drawing.Size(121, 20);
        this.sizeCombo.TabIndex = 0;
        this.sizeCombo.SelectedIndexChanged += new System.EventHandler(this.OnSizeSelected);
        // 
        // sizeLabel
        // 
        this.sizeLabel.AutoSize = true;
        this.sizeLabel.Location = new System.Drawing.Point(12, 96);
        this.sizeLabel.Name = "ftf";
        this.sizeLabel.Size = new System.Drawing.Size(85, 12);
        this.sizeLabel.TabIndex = 1;
        this.sizeLabel.Text = "用紙サイズを指定";
        // 
        // widthInput
        // 
        this.widthInput.Location = new System.Drawing.Point(98, 89);
        this.widthInput.Maximum = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        this.widthInput.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.widthInput.Name = "ftg";
        this.widthInput.Size = new System.Drawing.Size(64, 19);
        this.widthInput.TabIndex = 2;
        this.widthInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.widthInput.Value = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        // 
        // heightInput
        // 
        this.heightInput.Location = new System.Drawing.Point(184, 89);
        this.heightInput.Maximum = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        this.heightInput.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.heightInput.Name = "fth";
        this.heightInput.Size = new System.Drawing.Size(64, 19);
        this.heightInput.TabIndex = 3;
        this.heightInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.heightInput.Value = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        // 
        // timesLabel
        // 
        this.timesLabel.AutoSize = true;
        this.timesLabel.Location = new System.Drawing.Point(166, 96);
        this.timesLabel.Name = "fti";
        this.timesLabel.Size = new System.Drawing.Size(17, 12);
        this.timesLabel.TabIndex = 4;
        this.timesLabel.Text = "×";
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(245, 12);
        this.okButton.Name = "ftj";
        this.okButton.Size = new System.Drawing.Size(72, 23);
        this.okButton.TabIndex = 5;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OnOkClick);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(167, 12);
        this.cancelButton.Name = "ftk";
        this.cancelButton.Size = new System.Drawing.Size(72, 23);
        this.cancelButton.TabIndex = 6;
        this.cancelButton.Text = "C&ancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // frmNewPaper
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(320, 134);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.timesLabel);
        this.Controls.Add(this.heightInput);
        this.Controls.Add(this.widthInput);
        this.Controls.Add(this.sizeLabel);
        this.Controls.Add(this.sizeCombo);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = "frmNewPaper";
        this.Text = "新しい用紙";
        this.Load += new System.EventHandler(this.OnFormLoad);
        ((System.ComponentModel.ISupportInitialize)(this.widthInput)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.heightInput)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
