/*
 * A small fixed-border dialog shows the current value read-only beside an editable new value, and
 * when OK is clicked it stores the new value in SelectedValue. The form moves to the location
 * passed in when it loads, and it hands mouse-wheel messages up the host's parent chain instead of
 * processing them itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ValueDialog : Form, HostControl
{
    private IContainer components;
    private Label currentLabel;
    private NumericUpDown currentUpDown;
    private Label currentUnitLabel;
    private Label newUnitLabel;
    private WheelForwardingUpDown valueUpDown;
    private Label newLabel;
    private Button cancelButton;
    private Button okButton;
    private readonly EditorHost host;
    private readonly Point startLocation;
    public int SelectedValue;

    public ValueDialog()
    {
        InitializeComponent();
    }

    public ValueDialog(EditorHost host, Point location, int value) : this()
    {
        this.host = host;
        this.startLocation = location;
        // NumericUpDown.Value throws if the value lies outside Minimum..Maximum, so a value below
        // 1 fails on valueUpDown.
        this.currentUpDown.Value = value;
        this.valueUpDown.Value = value;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        base.Location = this.startLocation;
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        // SelectedValue is set only here, so after Cancel it keeps its default of 0.
        this.SelectedValue = (int) this.valueUpDown.Value;
        base.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void OnValueEnter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.valueUpDown);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    public void __n076dda519b64033b86b88f67(ref Message message)
    {
        // The walk starts at host itself; the first control implementing HostControl receives the
        // message and the walk stops, and if none is found the message goes nowhere.
        for (Control control = this.host; control != null; control = control.Parent)
        {
            HostControl target = control as HostControl;
            if (target != null)
            {
                target.__n076dda519b64033b86b88f67(ref message);
                return;
            }
        }
    }

    private void InitializeComponent()
    {
        this.currentLabel = new Label();
        this.currentUpDown = new NumericUpDown();
        this.currentUnitLabel = new Label();
        this.newUnitLabel = new Label();
        this.newLabel = new Label();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.valueUpDown = new WheelForwardingUpDown();
        ((ISupportInitialize) this.currentUpDown).BeginInit();
        ((ISupportInitialize) this.valueUpDown).BeginInit();
        base.SuspendLayout();
        this.currentLabel.AutoSize = true;
        this.currentLabel.Location = new Point(0x15, 0x3f);
        this.currentLabel.Name = StringResourceLoader.LookupString(-622454091);
        this.currentLabel.Size = new Size(0x41, 12);
        this.currentLabel.TabIndex = 0;
        this.currentLabel.Text = StringResourceLoader.LookupString(-622437580);
        this.currentUpDown.Enabled = false;
        this.currentUpDown.Location = new Point(0x57, 0x3d);
        int[] bits = new int[4];
        bits[0] = 0x3b9ac9ff;
        this.currentUpDown.Maximum = new decimal(bits);
        this.currentUpDown.Name = StringResourceLoader.LookupString(-622437625);
        this.currentUpDown.ReadOnly = true;
        this.currentUpDown.Size = new Size(0x58, 0x13);
        this.currentUpDown.TabIndex = 1;
        this.currentUpDown.TextAlign = HorizontalAlignment.Right;
        int[] currentValueBits = new int[4];
        currentValueBits[0] = 0x3b9ac9ff;
        this.currentUpDown.Value = new decimal(currentValueBits);
        this.currentUnitLabel.AutoSize = true;
        this.currentUnitLabel.Location = new Point(0xb0, 0x3f);
        this.currentUnitLabel.Name = StringResourceLoader.LookupString(-622456703);
        this.currentUnitLabel.Size = new Size(0x17, 12);
        this.currentUnitLabel.TabIndex = 2;
        this.currentUnitLabel.Text = StringResourceLoader.LookupString(-622448651);
        this.newUnitLabel.AutoSize = true;
        this.newUnitLabel.Location = new Point(0xb0, 0x66);
        this.newUnitLabel.Name = StringResourceLoader.LookupString(-622437532);
        this.newUnitLabel.Size = new Size(0x17, 12);
        this.newUnitLabel.TabIndex = 5;
        this.newUnitLabel.Text = StringResourceLoader.LookupString(-622448651);
        this.newLabel.AutoSize = true;
        this.newLabel.Location = new Point(0x15, 0x66);
        this.newLabel.Name = StringResourceLoader.LookupString(-622449620);
        this.newLabel.Size = new Size(0x41, 12);
        this.newLabel.TabIndex = 3;
        this.newLabel.Text = StringResourceLoader.LookupString(-622437517);
        this.cancelButton.Location = new Point(0x4c, 12);
        this.cancelButton.Name = StringResourceLoader.LookupString(-622450457);
        this.cancelButton.Size = new Size(0x4b, 0x17);
        this.cancelButton.TabIndex = 6;
        this.cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.okButton.Location = new Point(0x9d, 12);
        this.okButton.Name = StringResourceLoader.LookupString(-622450485);
        this.okButton.Size = new Size(0x4b, 0x17);
        this.okButton.TabIndex = 7;
        this.okButton.Text = StringResourceLoader.LookupString(-622450472);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.valueUpDown.Location = new Point(0x57, 100);
        int[] maximumBits = new int[4];
        maximumBits[0] = 0x3b9ac9ff;
        this.valueUpDown.Maximum = new decimal(maximumBits);
        int[] minimumBits = new int[4];
        minimumBits[0] = 1;
        this.valueUpDown.Minimum = new decimal(minimumBits);
        this.valueUpDown.Name = StringResourceLoader.LookupString(-622437566);
        this.valueUpDown.Size = new Size(0x58, 0x13);
        this.valueUpDown.TabIndex = 4;
        this.valueUpDown.TextAlign = HorizontalAlignment.Right;
        int[] valueBits = new int[4];
        valueBits[0] = 0x3b9ac9ff;
        this.valueUpDown.Value = new decimal(valueBits);
        this.valueUpDown.Enter += new EventHandler(this.OnValueEnter);
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(0xf6, 0x89);
        base.Controls.Add(this.okButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.newUnitLabel);
        base.Controls.Add(this.valueUpDown);
        base.Controls.Add(this.newLabel);
        base.Controls.Add(this.currentUnitLabel);
        base.Controls.Add(this.currentUpDown);
        base.Controls.Add(this.currentLabel);
        base.FormBorderStyle = FormBorderStyle.Fixed3D;
        base.MaximizeBox = false;
        base.Name = StringResourceLoader.LookupString(-622437469);
        this.Text = StringResourceLoader.LookupString(-622437450);
        base.Load += new EventHandler(this.OnFormLoad);
        ((ISupportInitialize) this.currentUpDown).EndInit();
        ((ISupportInitialize) this.valueUpDown).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    protected override void WndProc(ref Message message)
    {
        // The Windows mouse-wheel message is sent up the host chain instead of to base.WndProc.
        if (message.Msg == 0x20a)
        {
            this.__n076dda519b64033b86b88f67(ref message);
        }
        else
        {
            base.WndProc(ref message);
        }
    }
}
