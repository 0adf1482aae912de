/*
 * Edits project display settings in a fixed dialog. The constructor copies values from
 * host.GetProject() into spinners and check boxes, first resetting out-of-range zoom and image
 * sizes in the project itself. The OK handler writes every value back, calls host.ApplySettings
 * and raises a style change with the ViewOptions flag. Two check boxes start visible according to
 * stored flags and toggle when CLIPBOARD or DEBUGTRACE is typed, which ProcessCmdKey tracks with
 * two index fields.
 */
using System;
using System.Windows.Forms;

internal sealed partial class OptionsForm2 : Form
{
    private System.ComponentModel.IContainer components;

    private CheckBox unusedCheckBox1;

    private Label unusedLabel1;

    private Button okButton;

    private Button cancelButton;

    private CheckBox unusedCheckBox2;

    private NumericUpDown unusedNumericUpDown;

    private Label unusedLabel2;

    private Label unitSizeLabel;

    private NumericUpDown unitSizeNumericUpDown;

    private Label factorLabel;

    private NumericUpDown factorNumericUpDown;

    private Label scaleLabel;

    private NumericUpDown scaleNumericUpDown;

    private Label scaleDenominatorLabel;

    private NumericUpDown scaleDenominatorNumericUpDown;

    private Label fractionNumeratorLabel;

    private Panel fractionLinePanel;

    private Label stepCountLabel;

    private NumericUpDown stepCountNumericUpDown;

    private Label stepCountNoteLabel;

    private CheckBox unusedCheckBox3;

    private CheckBox clipboardCheckBox;

    private CheckBox optionCheckBox;

    private CheckBox debugTraceCheckBox;

    private Label zoomLabel;

    private NumericUpDown zoomNumericUpDown;

    private Label zoomUnitLabel;

    private Label horizontalResolutionLabel;

    private NumericUpDown horizontalResolutionNumericUpDown;

    private Label horizontalResolutionUnitLabel;

    private Label verticalResolutionUnitLabel;

    private NumericUpDown verticalResolutionNumericUpDown;

    private Label verticalResolutionLabel;

    /// <summary>
    /// Source of the settings read in the constructor and written on OK; every access goes through
    /// GetProject() rather than a cached project.
    /// </summary>
    private EditorHost host;

    /// <summary>
    /// Number of letters of C-L-I-P-B-O-A-R-D matched so far, 0 to 8; ProcessCmdKey resets it after
    /// the full word or a mismatch.
    /// </summary>
    private int clipboardKeyIndex;

    /// <summary>
    /// Number of letters of D-E-B-U-G-T-R-A-C-E matched so far, 0 to 9.
    /// </summary>
    private int debugTraceKeyIndex;

    public OptionsForm2(EditorHost host)
    {
        InitializeComponent();
        this.host = host;
        zoomLabel.Visible = true;
        zoomNumericUpDown.Visible = true;
        zoomUnitLabel.Visible = true;
        // These four assignments need the stored values inside the spinner ranges (GridSpacing
        // 1–1000, ZoomFactor 1.01–5, GridWidth and GridHeight 2–10000), because NumericUpDown
        // throws ArgumentOutOfRangeException for a Value outside Minimum..Maximum.
        unitSizeNumericUpDown.Value = (decimal)this.host.GetProject().GridSpacing;
        factorNumericUpDown.Value = (decimal)this.host.GetProject().ZoomFactor;
        scaleNumericUpDown.Value = this.host.GetProject().GridWidth;
        scaleDenominatorNumericUpDown.Value = this.host.GetProject().GridHeight;
        // LineWidth is copied only when it fits 1–99; otherwise the spinner keeps its designer
        // value of 2, which OK then saves.
        if (stepCountNumericUpDown.Minimum <= (decimal)this.host.GetProject().LineWidth)
        {
            if ((decimal)this.host.GetProject().LineWidth <= stepCountNumericUpDown.Maximum)
            {
                stepCountNumericUpDown.Value = this.host.GetProject().LineWidth;
            }
        }
        optionCheckBox.Checked = this.host.GetProject().ShowRulers;
        // Visibility comes from the stored flag, and OK saves visibility back, so a box revealed
        // by its key sequence stays revealed next time.
        clipboardCheckBox.Visible = this.host.GetProject().ShowHints;
        clipboardCheckBox.Checked = this.host.GetProject().ShowTooltips;
        // ScaleX outside 1–4 is reset to 1 in the project, then shown as a percentage: 1.5 becomes
        // 150, inside the zoom spinner's 100–400.
        if (this.host.GetProject().ScaleX < 1f || 4f < this.host.GetProject().ScaleX)
        {
            this.host.GetProject().ScaleX = 1f;
        }
        zoomNumericUpDown.Value = (decimal)(this.host.GetProject().ScaleX * 100f);
        // Sizes outside 100–1000 become 600 in the project, which matches the spinner range, so
        // the assignment below cannot fail.
        if (this.host.GetProject().ImageWidth < 100 || 1000 < this.host.GetProject().ImageWidth)
        {
            this.host.GetProject().ImageWidth = 600;
        }
        horizontalResolutionNumericUpDown.Value = this.host.GetProject().ImageWidth;
        if (this.host.GetProject().ImageHeight < 100 || 1000 < this.host.GetProject().ImageHeight)
        {
            this.host.GetProject().ImageHeight = 600;
        }
        verticalResolutionNumericUpDown.Value = this.host.GetProject().ImageHeight;
        debugTraceCheckBox.Visible = this.host.GetProject().ShowPrintHints;
        debugTraceCheckBox.Checked = this.host.GetProject().ShowPrintTooltips;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Decimal values written as int[] use the decimal bit layout, with the scale in bits 16–23 of
    /// the fourth element: {1,0,0,131072} is 0.01, {101,0,0,131072} is 1.01 and {11,0,0,65536} is
    /// 1.1. BeginInit and EndInit bracket the spinners so Minimum, Maximum and Value are applied
    /// together.
    /// </summary>
    private void InitializeComponent()
    {
        unusedCheckBox1 = new CheckBox();
        unusedLabel1 = new Label();
        okButton = new Button();
        cancelButton = new Button();
        unusedCheckBox2 = new CheckBox();
        unusedNumericUpDown = new NumericUpDown();
        unusedLabel2 = new Label();
        unitSizeLabel = new Label();
        unitSizeNumericUpDown = new NumericUpDown();
        factorLabel = new Label();
        factorNumericUpDown = new NumericUpDown();
        scaleLabel = new Label();
        scaleNumericUpDown = new NumericUpDown();
        scaleDenominatorLabel = new Label();
        scaleDenominatorNumericUpDown = new NumericUpDown();
        fractionNumeratorLabel = new Label();
        fractionLinePanel = new Panel();
        stepCountLabel = new Label();
        stepCountNumericUpDown = new NumericUpDown();
        stepCountNoteLabel = new Label();
        unusedCheckBox3 = new CheckBox();
        clipboardCheckBox = new CheckBox();
        optionCheckBox = new CheckBox();
        debugTraceCheckBox = new CheckBox();
        zoomLabel = new Label();
        zoomNumericUpDown = new NumericUpDown();
        zoomUnitLabel = new Label();
        horizontalResolutionLabel = new Label();
        horizontalResolutionNumericUpDown = new NumericUpDown();
        horizontalResolutionUnitLabel = new Label();
        verticalResolutionUnitLabel = new Label();
        verticalResolutionNumericUpDown = new NumericUpDown();
        verticalResolutionLabel = new Label();
        ((System.ComponentModel.ISupportInitialize)unusedNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)unitSizeNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)factorNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)scaleNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)scaleDenominatorNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)stepCountNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)zoomNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)horizontalResolutionNumericUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)verticalResolutionNumericUpDown).BeginInit();
        SuspendLayout();
        unusedCheckBox1.AutoSize = true;
        unusedCheckBox1.Location = new System.Drawing.Point(409, 61);
        unusedCheckBox1.Name = StringResourceLoader.LookupString(-622434962);
        unusedCheckBox1.Size = new System.Drawing.Size(269, 16);
        unusedCheckBox1.TabIndex = 0;
        unusedCheckBox1.Text = StringResourceLoader.LookupString(-622435002);
        unusedCheckBox1.UseVisualStyleBackColor = true;
        unusedCheckBox1.Visible = false;
        unusedLabel1.AutoSize = true;
        unusedLabel1.Location = new System.Drawing.Point(424, 80);
        unusedLabel1.Name = StringResourceLoader.LookupString(-622454091);
        unusedLabel1.Size = new System.Drawing.Size(254, 12);
        unusedLabel1.TabIndex = 1;
        unusedLabel1.Text = StringResourceLoader.LookupString(-622434941);
        unusedLabel1.Visible = false;
        okButton.Location = new System.Drawing.Point(481, 12);
        okButton.Name = StringResourceLoader.LookupString(-622450485);
        okButton.Size = new System.Drawing.Size(75, 23);
        okButton.TabIndex = 2;
        okButton.Text = StringResourceLoader.LookupString(-622450472);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += okButton_Click;
        cancelButton.Location = new System.Drawing.Point(400, 12);
        cancelButton.Name = StringResourceLoader.LookupString(-622450457);
        cancelButton.Size = new System.Drawing.Size(75, 23);
        cancelButton.TabIndex = 3;
        cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += cancelButton_Click;
        unusedCheckBox2.AutoSize = true;
        unusedCheckBox2.Location = new System.Drawing.Point(409, 129);
        unusedCheckBox2.Name = StringResourceLoader.LookupString(-622434822);
        unusedCheckBox2.Size = new System.Drawing.Size(258, 16);
        unusedCheckBox2.TabIndex = 4;
        unusedCheckBox2.Text = StringResourceLoader.LookupString(-622434853);
        unusedCheckBox2.UseVisualStyleBackColor = true;
        unusedCheckBox2.Visible = false;
        unusedCheckBox2.CheckedChanged += unusedCheckBox2_CheckedChanged;
        unusedNumericUpDown.Location = new System.Drawing.Point(497, 155);
        unusedNumericUpDown.Maximum = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        unusedNumericUpDown.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        unusedNumericUpDown.Name = StringResourceLoader.LookupString(-622435314);
        unusedNumericUpDown.Size = new System.Drawing.Size(68, 19);
        unusedNumericUpDown.TabIndex = 5;
        unusedNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        unusedNumericUpDown.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        unusedNumericUpDown.Visible = false;
        unusedNumericUpDown.Enter += unusedNumericUpDown_Enter;
        unusedLabel2.AutoSize = true;
        unusedLabel2.Location = new System.Drawing.Point(424, 162);
        unusedLabel2.Name = StringResourceLoader.LookupString(-622456703);
        unusedLabel2.Size = new System.Drawing.Size(67, 12);
        unusedLabel2.TabIndex = 6;
        unusedLabel2.Text = StringResourceLoader.LookupString(-622435213);
        unusedLabel2.Visible = false;
        unitSizeLabel.AutoSize = true;
        unitSizeLabel.Location = new System.Drawing.Point(47, 68);
        unitSizeLabel.Name = StringResourceLoader.LookupString(-622437532);
        unitSizeLabel.Size = new System.Drawing.Size(59, 12);
        unitSizeLabel.TabIndex = 8;
        unitSizeLabel.Text = StringResourceLoader.LookupString(-622435260);
        unitSizeNumericUpDown.Location = new System.Drawing.Point(112, 61);
        unitSizeNumericUpDown.Maximum = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        unitSizeNumericUpDown.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        unitSizeNumericUpDown.Name = StringResourceLoader.LookupString(-622435237);
        unitSizeNumericUpDown.Size = new System.Drawing.Size(68, 19);
        unitSizeNumericUpDown.TabIndex = 7;
        unitSizeNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        unitSizeNumericUpDown.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        unitSizeNumericUpDown.Enter += unitSizeNumericUpDown_Enter;
        factorLabel.AutoSize = true;
        factorLabel.Location = new System.Drawing.Point(41, 116);
        factorLabel.Name = StringResourceLoader.LookupString(-622435152);
        factorLabel.Size = new System.Drawing.Size(182, 12);
        factorLabel.TabIndex = 10;
        factorLabel.Text = StringResourceLoader.LookupString(-622435187);
        factorNumericUpDown.DecimalPlaces = 2;
        factorNumericUpDown.Increment = new decimal(new int[]
        {
            1,
            0,
            0,
            131072
        });
        factorNumericUpDown.Location = new System.Drawing.Point(229, 109);
        factorNumericUpDown.Maximum = new decimal(new int[]
        {
            5,
            0,
            0,
            0
        });
        factorNumericUpDown.Minimum = new decimal(new int[]
        {
            101,
            0,
            0,
            131072
        });
        factorNumericUpDown.Name = StringResourceLoader.LookupString(-622435084);
        factorNumericUpDown.Size = new System.Drawing.Size(68, 19);
        factorNumericUpDown.TabIndex = 9;
        factorNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        factorNumericUpDown.Value = new decimal(new int[]
        {
            11,
            0,
            0,
            65536
        });
        factorNumericUpDown.Enter += factorNumericUpDown_Enter;
        scaleLabel.AutoSize = true;
        scaleLabel.Location = new System.Drawing.Point(41, 170);
        scaleLabel.Name = StringResourceLoader.LookupString(-622449620);
        scaleLabel.Size = new System.Drawing.Size(65, 12);
        scaleLabel.TabIndex = 12;
        scaleLabel.Text = StringResourceLoader.LookupString(-622435115);
        scaleNumericUpDown.Location = new System.Drawing.Point(112, 163);
        scaleNumericUpDown.Maximum = new decimal(new int[]
        {
            10000,
            0,
            0,
            0
        });
        scaleNumericUpDown.Minimum = new decimal(new int[]
        {
            2,
            0,
            0,
            0
        });
        scaleNumericUpDown.Name = StringResourceLoader.LookupString(-622435548);
        scaleNumericUpDown.Size = new System.Drawing.Size(68, 19);
        scaleNumericUpDown.TabIndex = 11;
        scaleNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        scaleNumericUpDown.Value = new decimal(new int[]
        {
            2,
            0,
            0,
            0
        });
        scaleNumericUpDown.Enter += scaleNumericUpDown_Enter;
        scaleDenominatorLabel.AutoSize = true;
        scaleDenominatorLabel.Location = new System.Drawing.Point(214, 170);
        scaleDenominatorLabel.Name = StringResourceLoader.LookupString(-622435579);
        scaleDenominatorLabel.Size = new System.Drawing.Size(65, 12);
        scaleDenominatorLabel.TabIndex = 14;
        scaleDenominatorLabel.Text = StringResourceLoader.LookupString(-622435568);
        scaleDenominatorNumericUpDown.Location = new System.Drawing.Point(285, 179);
        scaleDenominatorNumericUpDown.Maximum = new decimal(new int[]
        {
            10000,
            0,
            0,
            0
        });
        scaleDenominatorNumericUpDown.Minimum = new decimal(new int[]
        {
            2,
            0,
            0,
            0
        });
        scaleDenominatorNumericUpDown.Name = StringResourceLoader.LookupString(-622435485);
        scaleDenominatorNumericUpDown.Size = new System.Drawing.Size(68, 19);
        scaleDenominatorNumericUpDown.TabIndex = 15;
        scaleDenominatorNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        scaleDenominatorNumericUpDown.Value = new decimal(new int[]
        {
            2,
            0,
            0,
            0
        });
        scaleDenominatorNumericUpDown.Enter += scaleDenominatorNumericUpDown_Enter;
        fractionNumeratorLabel.AutoSize = true;
        fractionNumeratorLabel.Location = new System.Drawing.Point(312, 159);
        fractionNumeratorLabel.Name = StringResourceLoader.LookupString(-622435520);
        fractionNumeratorLabel.Size = new System.Drawing.Size(11, 12);
        fractionNumeratorLabel.TabIndex = 16;
        fractionNumeratorLabel.Text = StringResourceLoader.LookupString(-622435505);
        fractionLinePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        fractionLinePanel.Location = new System.Drawing.Point(285, 174);
        fractionLinePanel.Name = StringResourceLoader.LookupString(-622437933);
        fractionLinePanel.Size = new System.Drawing.Size(68, 2);
        fractionLinePanel.TabIndex = 17;
        stepCountLabel.AutoSize = true;
        stepCountLabel.Location = new System.Drawing.Point(41, 217);
        stepCountLabel.Name = StringResourceLoader.LookupString(-622435497);
        stepCountLabel.Size = new System.Drawing.Size(78, 12);
        stepCountLabel.TabIndex = 18;
        stepCountLabel.Text = StringResourceLoader.LookupString(-622435422);
        stepCountNumericUpDown.Location = new System.Drawing.Point(125, 213);
        stepCountNumericUpDown.Maximum = new decimal(new int[]
        {
            99,
            0,
            0,
            0
        });
        stepCountNumericUpDown.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        stepCountNumericUpDown.Name = StringResourceLoader.LookupString(-622435399);
        stepCountNumericUpDown.Size = new System.Drawing.Size(41, 19);
        stepCountNumericUpDown.TabIndex = 19;
        stepCountNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        stepCountNumericUpDown.Value = new decimal(new int[]
        {
            2,
            0,
            0,
            0
        });
        stepCountNumericUpDown.Enter += stepCountNumericUpDown_Enter;
        stepCountNoteLabel.AutoSize = true;
        stepCountNoteLabel.Location = new System.Drawing.Point(169, 217);
        stepCountNoteLabel.Name = StringResourceLoader.LookupString(-622435441);
        stepCountNoteLabel.Size = new System.Drawing.Size(166, 12);
        stepCountNoteLabel.TabIndex = 20;
        stepCountNoteLabel.Text = StringResourceLoader.LookupString(-622435430);
        unusedCheckBox3.AutoSize = true;
        unusedCheckBox3.Location = new System.Drawing.Point(481, 198);
        unusedCheckBox3.Name = StringResourceLoader.LookupString(-622435389);
        unusedCheckBox3.Size = new System.Drawing.Size(344, 16);
        unusedCheckBox3.TabIndex = 21;
        unusedCheckBox3.Text = StringResourceLoader.LookupString(-622435364);
        unusedCheckBox3.UseVisualStyleBackColor = true;
        unusedCheckBox3.Visible = false;
        clipboardCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        clipboardCheckBox.AutoSize = true;
        clipboardCheckBox.Location = new System.Drawing.Point(43, 379);
        clipboardCheckBox.Name = StringResourceLoader.LookupString(-622435743);
        clipboardCheckBox.Size = new System.Drawing.Size(258, 16);
        clipboardCheckBox.TabIndex = 22;
        clipboardCheckBox.Text = StringResourceLoader.LookupString(-622435754);
        clipboardCheckBox.UseVisualStyleBackColor = true;
        optionCheckBox.AutoSize = true;
        optionCheckBox.Location = new System.Drawing.Point(43, 256);
        optionCheckBox.Name = StringResourceLoader.LookupString(-622435699);
        optionCheckBox.Size = new System.Drawing.Size(340, 16);
        optionCheckBox.TabIndex = 23;
        optionCheckBox.Text = StringResourceLoader.LookupString(-622435602);
        optionCheckBox.UseVisualStyleBackColor = true;
        debugTraceCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        debugTraceCheckBox.AutoSize = true;
        debugTraceCheckBox.Location = new System.Drawing.Point(307, 379);
        debugTraceCheckBox.Name = StringResourceLoader.LookupString(-622436045);
        debugTraceCheckBox.Size = new System.Drawing.Size(154, 16);
        debugTraceCheckBox.TabIndex = 24;
        debugTraceCheckBox.Text = StringResourceLoader.LookupString(-622436084);
        debugTraceCheckBox.UseVisualStyleBackColor = true;
        zoomLabel.AutoSize = true;
        zoomLabel.Location = new System.Drawing.Point(41, 294);
        zoomLabel.Name = StringResourceLoader.LookupString(-622435983);
        zoomLabel.Size = new System.Drawing.Size(73, 12);
        zoomLabel.TabIndex = 25;
        zoomLabel.Text = StringResourceLoader.LookupString(-622435972);
        zoomNumericUpDown.Location = new System.Drawing.Point(117, 289);
        zoomNumericUpDown.Maximum = new decimal(new int[]
        {
            400,
            0,
            0,
            0
        });
        zoomNumericUpDown.Minimum = new decimal(new int[]
        {
            100,
            0,
            0,
            0
        });
        zoomNumericUpDown.Name = StringResourceLoader.LookupString(-622436015);
        zoomNumericUpDown.Size = new System.Drawing.Size(46, 19);
        zoomNumericUpDown.TabIndex = 26;
        zoomNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        zoomNumericUpDown.Value = new decimal(new int[]
        {
            100,
            0,
            0,
            0
        });
        zoomUnitLabel.AutoSize = true;
        zoomUnitLabel.Location = new System.Drawing.Point(164, 294);
        zoomUnitLabel.Name = StringResourceLoader.LookupString(-622435923);
        zoomUnitLabel.Size = new System.Drawing.Size(81, 12);
        zoomUnitLabel.TabIndex = 27;
        zoomUnitLabel.Text = StringResourceLoader.LookupString(-622435909);
        horizontalResolutionLabel.AutoSize = true;
        horizontalResolutionLabel.Location = new System.Drawing.Point(41, 327);
        horizontalResolutionLabel.Name = StringResourceLoader.LookupString(-622435946);
        horizontalResolutionLabel.Size = new System.Drawing.Size(112, 12);
        horizontalResolutionLabel.TabIndex = 28;
        horizontalResolutionLabel.Text = StringResourceLoader.LookupString(-622435868);
        horizontalResolutionNumericUpDown.Location = new System.Drawing.Point(166, 325);
        horizontalResolutionNumericUpDown.Maximum = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        horizontalResolutionNumericUpDown.Minimum = new decimal(new int[]
        {
            100,
            0,
            0,
            0
        });
        horizontalResolutionNumericUpDown.Name = StringResourceLoader.LookupString(-622435901);
        horizontalResolutionNumericUpDown.Size = new System.Drawing.Size(46, 19);
        horizontalResolutionNumericUpDown.TabIndex = 29;
        horizontalResolutionNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        horizontalResolutionNumericUpDown.Value = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        horizontalResolutionUnitLabel.AutoSize = true;
        horizontalResolutionUnitLabel.Location = new System.Drawing.Point(214, 327);
        horizontalResolutionUnitLabel.Name = StringResourceLoader.LookupString(-622436318);
        horizontalResolutionUnitLabel.Size = new System.Drawing.Size(71, 12);
        horizontalResolutionUnitLabel.TabIndex = 30;
        horizontalResolutionUnitLabel.Text = StringResourceLoader.LookupString(-622436304);
        verticalResolutionUnitLabel.AutoSize = true;
        verticalResolutionUnitLabel.Location = new System.Drawing.Point(214, 352);
        verticalResolutionUnitLabel.Name = StringResourceLoader.LookupString(-622436339);
        verticalResolutionUnitLabel.Size = new System.Drawing.Size(71, 12);
        verticalResolutionUnitLabel.TabIndex = 33;
        verticalResolutionUnitLabel.Text = StringResourceLoader.LookupString(-622436304);
        verticalResolutionNumericUpDown.Location = new System.Drawing.Point(166, 350);
        verticalResolutionNumericUpDown.Maximum = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        verticalResolutionNumericUpDown.Minimum = new decimal(new int[]
        {
            100,
            0,
            0,
            0
        });
        verticalResolutionNumericUpDown.Name = StringResourceLoader.LookupString(-622436325);
        verticalResolutionNumericUpDown.Size = new System.Drawing.Size(46, 19);
        verticalResolutionNumericUpDown.TabIndex = 32;
        verticalResolutionNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        verticalResolutionNumericUpDown.Value = new decimal(new int[]
        {
            1000,
            0,
            0,
            0
        });
        verticalResolutionLabel.AutoSize = true;
        verticalResolutionLabel.Location = new System.Drawing.Point(41, 352);
        verticalResolutionLabel.Name = StringResourceLoader.LookupString(-622436230);
        verticalResolutionLabel.Size = new System.Drawing.Size(124, 12);
        verticalResolutionLabel.TabIndex = 31;
        verticalResolutionLabel.Text = StringResourceLoader.LookupString(-622436280);
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(568, 407);
        Controls.Add(verticalResolutionUnitLabel);
        Controls.Add(verticalResolutionNumericUpDown);
        Controls.Add(verticalResolutionLabel);
        Controls.Add(horizontalResolutionUnitLabel);
        Controls.Add(horizontalResolutionNumericUpDown);
        Controls.Add(horizontalResolutionLabel);
        Controls.Add(zoomUnitLabel);
        Controls.Add(zoomNumericUpDown);
        Controls.Add(zoomLabel);
        Controls.Add(debugTraceCheckBox);
        Controls.Add(optionCheckBox);
        Controls.Add(clipboardCheckBox);
        Controls.Add(unusedCheckBox3);
        Controls.Add(stepCountNoteLabel);
        Controls.Add(stepCountNumericUpDown);
        Controls.Add(stepCountLabel);
        Controls.Add(fractionLinePanel);
        Controls.Add(fractionNumeratorLabel);
        Controls.Add(scaleDenominatorNumericUpDown);
        Controls.Add(scaleDenominatorLabel);
        Controls.Add(scaleLabel);
        Controls.Add(scaleNumericUpDown);
        Controls.Add(factorLabel);
        Controls.Add(factorNumericUpDown);
        Controls.Add(unitSizeLabel);
        Controls.Add(unitSizeNumericUpDown);
        Controls.Add(unusedLabel2);
        Controls.Add(unusedNumericUpDown);
        Controls.Add(unusedCheckBox2);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(unusedLabel1);
        Controls.Add(unusedCheckBox1);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        Name = StringResourceLoader.LookupString(-622436183);
        Text = StringResourceLoader.LookupString(-622436163);
        ((System.ComponentModel.ISupportInitialize)unusedNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)unitSizeNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)factorNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)scaleNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)scaleDenominatorNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)stepCountNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)zoomNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)horizontalResolutionNumericUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)verticalResolutionNumericUpDown).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private void unusedCheckBox2_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        // Ends a modal dialog without writing anything to the project.
        DialogResult = DialogResult.Cancel;
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        host.GetProject().GridSpacing = (int)unitSizeNumericUpDown.Value;
        host.CommitEdits();
        // Setting DialogResult does not leave the handler, so every assignment below still runs
        // before the form closes.
        DialogResult = DialogResult.OK;
        host.GetProject().ZoomFactor = (float)factorNumericUpDown.Value;
        host.GetProject().GridWidth = (int)scaleNumericUpDown.Value;
        host.GetProject().GridHeight = (int)scaleDenominatorNumericUpDown.Value;
        host.GetProject().LineWidth = (int)stepCountNumericUpDown.Value;
        if (host.GetProject().LineWidth < 1)
        {
            host.GetProject().LineWidth = 2;
        }
        host.GetProject().ShowRulers = optionCheckBox.Checked;
        // Each box's visibility is stored as its own flag, and its checked state counts only while
        // visible: a hidden box saves its tooltip flag as false even if it was checked.
        host.GetProject().ShowHints = clipboardCheckBox.Visible;
        host.GetProject().ShowTooltips = (host.GetProject().ShowHints && clipboardCheckBox.Checked);
        // Percent back to a factor: 150 becomes 1.5.
        host.GetProject().ScaleX = (float)(zoomNumericUpDown.Value / 100m);
        host.GetProject().ImageWidth = (int)horizontalResolutionNumericUpDown.Value;
        host.GetProject().ImageHeight = (int)verticalResolutionNumericUpDown.Value;
        host.GetProject().ShowPrintHints = debugTraceCheckBox.Visible;
        host.GetProject().ShowPrintTooltips = (host.GetProject().ShowPrintHints && debugTraceCheckBox.Checked);
        // Runs after all fields are written, so the host applies the complete new set; ViewOptions
        // is added before RaiseChanged so listeners see the flag.
        host.ApplySettings();
        host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.ViewOptions);
        host.GetStyleConfig().RaiseChanged();
    }

    private void unusedNumericUpDown_Enter(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Each spinner with an Enter handler creates a new ControlRefreshTimer for itself when it
    /// gains focus; no reference is kept here.
    /// </summary>
    private void unitSizeNumericUpDown_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(unitSizeNumericUpDown);
    }

    private void factorNumericUpDown_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(factorNumericUpDown);
    }

    private void scaleNumericUpDown_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(scaleNumericUpDown);
    }

    private void scaleDenominatorNumericUpDown_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(scaleDenominatorNumericUpDown);
    }

    private void stepCountNumericUpDown_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(stepCountNumericUpDown);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Masking with KeyCode drops Shift, Ctrl and Alt, so Shift+C still counts as C.
        Keys keyCode = keyData & Keys.KeyCode;
        // A branch advances only when the key is the next letter of CLIPBOARD; the ninth letter,
        // D, toggles the box's visibility and restarts the count.
        if (clipboardKeyIndex == 0 && keyCode == Keys.C)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 1 && keyCode == Keys.L)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 2 && keyCode == Keys.I)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 3 && keyCode == Keys.P)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 4 && keyCode == Keys.B)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 5 && keyCode == Keys.O)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 6 && keyCode == Keys.A)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 7 && keyCode == Keys.R)
        {
            clipboardKeyIndex++;
        }
        else if (clipboardKeyIndex == 8 && keyCode == Keys.D)
        {
            clipboardCheckBox.Visible = !clipboardCheckBox.Visible;
            clipboardKeyIndex = 0;
        }
        else
        {
            // On a mismatch the count restarts, but a C is taken as a fresh first letter, so
            // typing CCLIPBOARD still matches.
            clipboardKeyIndex = 0;
            if (keyCode == Keys.C)
            {
                clipboardKeyIndex++;
            }
        }
        // The DEBUGTRACE tracker reads the same key independently, so one key can advance both
        // sequences, and the final D of CLIPBOARD also starts DEBUGTRACE.
        if (debugTraceKeyIndex == 0 && keyCode == Keys.D)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 1 && keyCode == Keys.E)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 2 && keyCode == Keys.B)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 3 && keyCode == Keys.U)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 4 && keyCode == Keys.G)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 5 && keyCode == Keys.T)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 6 && keyCode == Keys.R)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 7 && keyCode == Keys.A)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 8 && keyCode == Keys.C)
        {
            debugTraceKeyIndex++;
        }
        else if (debugTraceKeyIndex == 9 && keyCode == Keys.E)
        {
            debugTraceCheckBox.Visible = !debugTraceCheckBox.Visible;
            debugTraceKeyIndex = 0;
        }
        else
        {
            // Same restart rule: a D begins a new attempt at once.
            debugTraceKeyIndex = 0;
            if (keyCode == Keys.D)
            {
                debugTraceKeyIndex++;
            }
        }
        // Every key is still passed to base handling; the tracking never consumes it.
        return base.ProcessCmdKey(ref msg, keyData);
    }
}
