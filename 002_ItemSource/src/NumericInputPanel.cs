/*
 * Lays out a fixed panel with two origin-coordinate spinners and their captions and unit labels.
 * The class exposes no members for reading the values.
 */
using System.Windows.Forms;

internal sealed class NumericInputPanel : UserControl
{
	public NumericInputPanel()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The last element of each decimal int[] is the flags word, and -2147483648 sets the sign bit.
	/// So X spans -999999 to 99999 and Y spans -99999 to 99999.
	/// </summary>
	private void InitializeComponent()
	{
		labelLoadFromFile = new Label();
		labelUnitX = new Label();
		labelOriginX = new Label();
		numericOriginX = new NumericUpDown();
		labelUnitY = new Label();
		labelOriginY = new Label();
		numericOriginY = new NumericUpDown();
		labelOrigin = new Label();
		((System.ComponentModel.ISupportInitialize)(numericOriginX)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(numericOriginY)).BeginInit();
		SuspendLayout();
		labelLoadFromFile.AutoSize = true;
		labelLoadFromFile.Location = new System.Drawing.Point(3, 19);
		labelLoadFromFile.Name = "label_188";
		labelLoadFromFile.Size = new System.Drawing.Size(101, 12);
		labelLoadFromFile.TabIndex = 2;
		labelLoadFromFile.Text = "ファイルから読込み";
		labelUnitX.AutoSize = true;
		labelUnitX.Location = new System.Drawing.Point(211, 6);
		labelUnitX.Name = "label_180";
		labelUnitX.Size = new System.Drawing.Size(23, 12);
		labelUnitX.TabIndex = 111;
		labelUnitX.Text = "Mmm";
		labelOriginX.AutoSize = true;
		labelOriginX.Location = new System.Drawing.Point(107, 6);
		labelOriginX.Name = "label_64";
		labelOriginX.Size = new System.Drawing.Size(36, 12);
		labelOriginX.TabIndex = 110;
		labelOriginX.Text = "左下X";
		numericOriginX.Location = new System.Drawing.Point(144, 3);
		numericOriginX.Maximum = new decimal(new int[]
	{
		99999,
		0,
		0,
		0
	});
		numericOriginX.Minimum = new decimal(new int[]
	{
		999999,
		0,
		0,
		-2147483648
	});
		numericOriginX.Name = "numUpDn_1";
		numericOriginX.Size = new System.Drawing.Size(67, 19);
		numericOriginX.TabIndex = 109;
		numericOriginX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		numericOriginX.Value = new decimal(new int[]
	{
		1,
		0,
		0,
		0
	});
		labelUnitY.AutoSize = true;
		labelUnitY.Location = new System.Drawing.Point(211, 30);
		labelUnitY.Name = "label_30";
		labelUnitY.Size = new System.Drawing.Size(23, 12);
		labelUnitY.TabIndex = 114;
		labelUnitY.Text = "Mmm";
		labelOriginY.AutoSize = true;
		labelOriginY.Location = new System.Drawing.Point(107, 30);
		labelOriginY.Name = "label_54";
		labelOriginY.Size = new System.Drawing.Size(36, 12);
		labelOriginY.TabIndex = 113;
		labelOriginY.Text = "左下Y";
		numericOriginY.Location = new System.Drawing.Point(144, 28);
		numericOriginY.Maximum = new decimal(new int[]
	{
		99999,
		0,
		0,
		0
	});
		numericOriginY.Minimum = new decimal(new int[]
	{
		99999,
		0,
		0,
		-2147483648
	});
		numericOriginY.Name = "numUpDn_0";
		numericOriginY.Size = new System.Drawing.Size(67, 19);
		numericOriginY.TabIndex = 112;
		numericOriginY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		numericOriginY.Value = new decimal(new int[]
	{
		1,
		0,
		0,
		0
	});
		labelOrigin.AutoSize = true;
		labelOrigin.Location = new System.Drawing.Point(240, 6);
		labelOrigin.Name = "label_31";
		labelOrigin.Size = new System.Drawing.Size(127, 36);
		labelOrigin.TabIndex = 115;
		labelOrigin.Text = "原点位置\r\n";
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(labelOrigin);
		Controls.Add(labelUnitY);
		Controls.Add(labelOriginY);
		Controls.Add(numericOriginY);
		Controls.Add(labelUnitX);
		Controls.Add(labelOriginX);
		Controls.Add(numericOriginX);
		Controls.Add(labelLoadFromFile);
		Name = "color_10";
		Size = new System.Drawing.Size(496, 50);
		((System.ComponentModel.ISupportInitialize)(numericOriginX)).EndInit();
		((System.ComponentModel.ISupportInitialize)(numericOriginY)).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}


	protected override void Dispose(bool disposing)
	{
		if (disposing && component_container != null)
			component_container.Dispose();
		base.Dispose(disposing);
	}


	private System.ComponentModel.IContainer component_container;
	private Label labelLoadFromFile;
	private Label labelUnitX;
	private Label labelOriginX;
	private NumericUpDown numericOriginX;
	private Label labelUnitY;
	private Label labelOriginY;
	private NumericUpDown numericOriginY;
	private Label labelOrigin;
}
