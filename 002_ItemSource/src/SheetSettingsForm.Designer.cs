#pragma warning disable 109
internal sealed partial class SheetSettingsForm
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.RadioButton surfaceRadio;
	private System.Windows.Forms.RadioButton textRadio;
	private System.Windows.Forms.Button penAttributeButton;
	private System.Windows.Forms.ComboBox penCombo;
	private System.Windows.Forms.Label penLabel;
	private System.Windows.Forms.Button cellAttributeButton;
	private System.Windows.Forms.ComboBox cellStyleCombo;
	private System.Windows.Forms.Label cellStyleLabel;
	private System.Windows.Forms.Panel dimensionPanel;
	private System.Windows.Forms.Panel guidePanel;
	private System.Windows.Forms.Button nextColumnButton;
	private System.Windows.Forms.Button previousColumnButton;
	private GrapeCity.Win.ElTabelleSheet.Sheet columnSheet;
	private System.Windows.Forms.Button addButton;
	private System.Windows.Forms.ComboBox itemPathCombo;
	private System.Windows.Forms.CheckBox hideCancelTextCheck;
	private System.Windows.Forms.CheckBox hideAllocationTextCheck;
	private System.Windows.Forms.Label intervalLabel;
	private System.Windows.Forms.NumericUpDown intervalUpDown;
	private System.Windows.Forms.CheckBox escapeTextCheck;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.TableLayoutPanel alignmentTable;
	private System.Windows.Forms.RadioButton bottomRightRadio;
	private System.Windows.Forms.RadioButton topLeftRadio;
	private System.Windows.Forms.RadioButton bottomCenterRadio;
	private System.Windows.Forms.RadioButton topCenterRadio;
	private System.Windows.Forms.RadioButton bottomLeftRadio;
	private System.Windows.Forms.RadioButton topRightRadio;
	private System.Windows.Forms.RadioButton middleRightRadio;
	private System.Windows.Forms.RadioButton middleLeftRadio;
	private System.Windows.Forms.RadioButton middleCenterRadio;
	private System.Windows.Forms.Label alignmentLabel;
	private System.Windows.Forms.Panel alignmentPanel;
	private System.Windows.Forms.Label depthAxisLabel;
	private System.Windows.Forms.NumericUpDown depthUpDown;
	private System.Windows.Forms.NumericUpDown widthUpDown;
	private System.Windows.Forms.Label sizeLabel;
	private System.Windows.Forms.CheckBox avoidCornerCheck;
	private System.Windows.Forms.Label widthLabel;
	private System.Windows.Forms.Label widthAxisLabel;
	private System.Windows.Forms.Label depthLabel;
	private System.Windows.Forms.ColorDialog colorDialog;
	private System.Windows.Forms.Button deleteButton;
	private System.Windows.Forms.Label spacingLabel;
	private System.Windows.Forms.TextBox spacingText;
	private System.Windows.Forms.Label spacingUnitLabel;
	private System.Windows.Forms.ComboBox captionCombo;
	private System.Windows.Forms.Label captionLabel;
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources =
			new System.ComponentModel.ComponentResourceManager(typeof(SheetSettingsForm));
		this.surfaceRadio = new System.Windows.Forms.RadioButton();
		this.textRadio = new System.Windows.Forms.RadioButton();
		this.penAttributeButton = new System.Windows.Forms.Button();
		this.penCombo = new System.Windows.Forms.ComboBox();
		this.penLabel = new System.Windows.Forms.Label();
		this.cellAttributeButton = new System.Windows.Forms.Button();
		this.cellStyleCombo = new System.Windows.Forms.ComboBox();
		this.cellStyleLabel = new System.Windows.Forms.Label();
		this.dimensionPanel = new System.Windows.Forms.Panel();
		this.guidePanel = new System.Windows.Forms.Panel();
		this.captionCombo = new System.Windows.Forms.ComboBox();
		this.captionLabel = new System.Windows.Forms.Label();
		this.deleteButton = new System.Windows.Forms.Button();
		this.alignmentPanel = new System.Windows.Forms.Panel();
		this.widthLabel = new System.Windows.Forms.Label();
		this.widthAxisLabel = new System.Windows.Forms.Label();
		this.depthLabel = new System.Windows.Forms.Label();
		this.depthAxisLabel = new System.Windows.Forms.Label();
		this.alignmentTable = new System.Windows.Forms.TableLayoutPanel();
		this.bottomRightRadio = new System.Windows.Forms.RadioButton();
		this.topLeftRadio = new System.Windows.Forms.RadioButton();
		this.bottomCenterRadio = new System.Windows.Forms.RadioButton();
		this.topCenterRadio = new System.Windows.Forms.RadioButton();
		this.bottomLeftRadio = new System.Windows.Forms.RadioButton();
		this.topRightRadio = new System.Windows.Forms.RadioButton();
		this.middleRightRadio = new System.Windows.Forms.RadioButton();
		this.middleLeftRadio = new System.Windows.Forms.RadioButton();
		this.middleCenterRadio = new System.Windows.Forms.RadioButton();
		this.depthUpDown = new System.Windows.Forms.NumericUpDown();
		this.alignmentLabel = new System.Windows.Forms.Label();
		this.widthUpDown = new System.Windows.Forms.NumericUpDown();
		this.sizeLabel = new System.Windows.Forms.Label();
		this.hideCancelTextCheck = new System.Windows.Forms.CheckBox();
		this.hideAllocationTextCheck = new System.Windows.Forms.CheckBox();
		this.intervalLabel = new System.Windows.Forms.Label();
		this.intervalUpDown = new System.Windows.Forms.NumericUpDown();
		this.escapeTextCheck = new System.Windows.Forms.CheckBox();
		this.nextColumnButton = new System.Windows.Forms.Button();
		this.previousColumnButton = new System.Windows.Forms.Button();
		this.columnSheet = new GrapeCity.Win.ElTabelleSheet.Sheet();
		this.addButton = new System.Windows.Forms.Button();
		this.itemPathCombo = new System.Windows.Forms.ComboBox();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.avoidCornerCheck = new System.Windows.Forms.CheckBox();
		this.colorDialog = new System.Windows.Forms.ColorDialog();
		this.spacingLabel = new System.Windows.Forms.Label();
		this.spacingText = new System.Windows.Forms.TextBox();
		this.spacingUnitLabel = new System.Windows.Forms.Label();
		this.dimensionPanel.SuspendLayout();
		this.guidePanel.SuspendLayout();
		this.alignmentPanel.SuspendLayout();
		this.alignmentTable.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.depthUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.columnSheet)).BeginInit();
		this.SuspendLayout();
		//
		// surfaceRadio
		//
		this.surfaceRadio.AutoSize = true;
		this.surfaceRadio.Location = new System.Drawing.Point(82, 53);
		this.surfaceRadio.Name = "surfaceRadio";
		this.surfaceRadio.Size = new System.Drawing.Size(59, 16);
		this.surfaceRadio.TabIndex = 7;
		this.surfaceRadio.TabStop = true;
		this.surfaceRadio.Text = "面で指示";
		this.surfaceRadio.UseVisualStyleBackColor = true;
		this.surfaceRadio.CheckedChanged += new System.EventHandler(this.SurfaceRadio_CheckedChanged);
		//
		// textRadio
		//
		this.textRadio.AutoSize = true;
		this.textRadio.Checked = true;
		this.textRadio.Location = new System.Drawing.Point(29, 53);
		this.textRadio.Name = "textRadio";
		this.textRadio.Size = new System.Drawing.Size(47, 16);
		this.textRadio.TabIndex = 6;
		this.textRadio.TabStop = true;
		this.textRadio.Text = "文字";
		this.textRadio.UseVisualStyleBackColor = true;
		this.textRadio.CheckedChanged += new System.EventHandler(this.TextRadio_CheckedChanged);
		//
		// penAttributeButton
		//
		this.penAttributeButton.Location = new System.Drawing.Point(207, 71);
		this.penAttributeButton.Name = "penAttributeButton";
		this.penAttributeButton.Size = new System.Drawing.Size(69, 23);
		this.penAttributeButton.TabIndex = 13;
		this.penAttributeButton.Text = "属性指定";
		this.penAttributeButton.UseVisualStyleBackColor = true;
		this.penAttributeButton.Click += new System.EventHandler(this.PenAttributeButton_Click);
		//
		// penCombo
		//
		this.penCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.penCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.penCombo.FormattingEnabled = true;
		this.penCombo.IntegralHeight = false;
		this.penCombo.Location = new System.Drawing.Point(72, 72);
		this.penCombo.MaxDropDownItems = 30;
		this.penCombo.Name = "penCombo";
		this.penCombo.Size = new System.Drawing.Size(129, 20);
		this.penCombo.TabIndex = 12;
		this.penCombo.DrawItem += this.PenCombo_DrawItem;
		//
		// penLabel
		//
		this.penLabel.AutoSize = true;
		this.penLabel.Location = new System.Drawing.Point(7, 75);
		this.penLabel.Name = "penLabel";
		this.penLabel.Size = new System.Drawing.Size(62, 12);
		this.penLabel.TabIndex = 11;
		this.penLabel.Text = "寸法の配置";
		//
		// cellAttributeButton
		//
		this.cellAttributeButton.Location = new System.Drawing.Point(207, 20);
		this.cellAttributeButton.Name = "cellAttributeButton";
		this.cellAttributeButton.Size = new System.Drawing.Size(69, 23);
		this.cellAttributeButton.TabIndex = 10;
		this.cellAttributeButton.Text = "属性指定";
		this.cellAttributeButton.UseVisualStyleBackColor = true;
		this.cellAttributeButton.Click += new System.EventHandler(this.CellAttributeButton_Click);
		//
		// cellStyleCombo
		//
		this.cellStyleCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.cellStyleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cellStyleCombo.FormattingEnabled = true;
		this.cellStyleCombo.IntegralHeight = false;
		this.cellStyleCombo.Location = new System.Drawing.Point(72, 21);
		this.cellStyleCombo.MaxDropDownItems = 30;
		this.cellStyleCombo.Name = "cellStyleCombo";
		this.cellStyleCombo.Size = new System.Drawing.Size(129, 20);
		this.cellStyleCombo.TabIndex = 9;
		this.cellStyleCombo.DrawItem += this.CellStyleCombo_DrawItem;
		//
		// cellStyleLabel
		//
		this.cellStyleLabel.AutoSize = true;
		this.cellStyleLabel.Location = new System.Drawing.Point(5, 25);
		this.cellStyleLabel.Name = "cellStyleLabel";
		this.cellStyleLabel.Size = new System.Drawing.Size(61, 12);
		this.cellStyleLabel.TabIndex = 8;
		this.cellStyleLabel.Text = "測定方法 　";
		//
		// dimensionPanel
		//
		this.dimensionPanel.Controls.Add(this.penAttributeButton);
		this.dimensionPanel.Controls.Add(this.cellStyleLabel);
		this.dimensionPanel.Controls.Add(this.penCombo);
		this.dimensionPanel.Controls.Add(this.cellStyleCombo);
		this.dimensionPanel.Controls.Add(this.penLabel);
		this.dimensionPanel.Controls.Add(this.cellAttributeButton);
		this.dimensionPanel.Location = new System.Drawing.Point(12, 105);
		this.dimensionPanel.Name = "dimensionPanel";
		this.dimensionPanel.Size = new System.Drawing.Size(472, 119);
		this.dimensionPanel.TabIndex = 14;
		//
		// guidePanel
		//
		this.guidePanel.Controls.Add(this.captionCombo);
		this.guidePanel.Controls.Add(this.captionLabel);
		this.guidePanel.Controls.Add(this.deleteButton);
		this.guidePanel.Controls.Add(this.alignmentPanel);
		this.guidePanel.Controls.Add(this.hideCancelTextCheck);
		this.guidePanel.Controls.Add(this.hideAllocationTextCheck);
		this.guidePanel.Controls.Add(this.intervalLabel);
		this.guidePanel.Controls.Add(this.intervalUpDown);
		this.guidePanel.Controls.Add(this.escapeTextCheck);
		this.guidePanel.Controls.Add(this.nextColumnButton);
		this.guidePanel.Controls.Add(this.previousColumnButton);
		this.guidePanel.Controls.Add(this.columnSheet);
		this.guidePanel.Controls.Add(this.addButton);
		this.guidePanel.Controls.Add(this.itemPathCombo);
		this.guidePanel.Location = new System.Drawing.Point(12, 105);
		this.guidePanel.Name = "guidePanel";
		this.guidePanel.Size = new System.Drawing.Size(620, 313);
		this.guidePanel.TabIndex = 15;
		//
		// captionCombo
		//
		this.captionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.captionCombo.FormattingEnabled = true;
		this.captionCombo.Location = new System.Drawing.Point(66, 17);
		this.captionCombo.Name = "captionCombo";
		this.captionCombo.Size = new System.Drawing.Size(171, 20);
		this.captionCombo.TabIndex = 130;
		this.captionCombo.SelectedIndexChanged += this.CaptionCombo_SelectedIndexChanged;
		//
		// captionLabel
		//
		this.captionLabel.AutoSize = true;
		this.captionLabel.Location = new System.Drawing.Point(7, 20);
		this.captionLabel.Name = "captionLabel";
		this.captionLabel.Size = new System.Drawing.Size(53, 12);
		this.captionLabel.TabIndex = 129;
		this.captionLabel.Text = "ガイド平面";
		//
		// deleteButton
		//
		this.deleteButton.Location = new System.Drawing.Point(455, 125);
		this.deleteButton.Name = "deleteButton";
		this.deleteButton.Size = new System.Drawing.Size(64, 20);
		this.deleteButton.TabIndex = 128;
		this.deleteButton.Text = "削除(&D)";
		this.deleteButton.UseVisualStyleBackColor = true;
		this.deleteButton.Click += this.DeleteButton_Click;
		//
		// alignmentPanel
		//
		this.alignmentPanel.Controls.Add(this.widthLabel);
		this.alignmentPanel.Controls.Add(this.widthAxisLabel);
		this.alignmentPanel.Controls.Add(this.depthLabel);
		this.alignmentPanel.Controls.Add(this.depthAxisLabel);
		this.alignmentPanel.Controls.Add(this.alignmentTable);
		this.alignmentPanel.Controls.Add(this.depthUpDown);
		this.alignmentPanel.Controls.Add(this.alignmentLabel);
		this.alignmentPanel.Controls.Add(this.widthUpDown);
		this.alignmentPanel.Controls.Add(this.sizeLabel);
		this.alignmentPanel.Location = new System.Drawing.Point(263, 151);
		this.alignmentPanel.Name = "alignmentPanel";
		this.alignmentPanel.Size = new System.Drawing.Size(354, 142);
		this.alignmentPanel.TabIndex = 127;
		//
		// widthLabel
		//
		this.widthLabel.AutoSize = true;
		this.widthLabel.Location = new System.Drawing.Point(268, 137);
		this.widthLabel.Name = "widthLabel";
		this.widthLabel.Size = new System.Drawing.Size(23, 12);
		this.widthLabel.TabIndex = 129;
		this.widthLabel.Text = "幅＝";
		this.widthLabel.Visible = false;
		//
		// widthAxisLabel
		//
		this.widthAxisLabel.AutoSize = true;
		this.widthAxisLabel.Location = new System.Drawing.Point(190, 137);
		this.widthAxisLabel.Name = "widthAxisLabel";
		this.widthAxisLabel.Size = new System.Drawing.Size(12, 12);
		this.widthAxisLabel.TabIndex = 128;
		this.widthAxisLabel.Text = "X";
		this.widthAxisLabel.Visible = false;
		//
		// depthLabel
		//
		this.depthLabel.AutoSize = true;
		this.depthLabel.Location = new System.Drawing.Point(268, 162);
		this.depthLabel.Name = "depthLabel";
		this.depthLabel.Size = new System.Drawing.Size(23, 12);
		this.depthLabel.TabIndex = 127;
		this.depthLabel.Text = "幅＝";
		this.depthLabel.Visible = false;
		//
		// depthAxisLabel
		//
		this.depthAxisLabel.AutoSize = true;
		this.depthAxisLabel.Location = new System.Drawing.Point(190, 162);
		this.depthAxisLabel.Name = "depthAxisLabel";
		this.depthAxisLabel.Size = new System.Drawing.Size(12, 12);
		this.depthAxisLabel.TabIndex = 126;
		this.depthAxisLabel.Text = "Y";
		this.depthAxisLabel.Visible = false;
		//
		// alignmentTable
		//
		this.alignmentTable.ColumnCount = 3;
		this.alignmentTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(
			System.Windows.Forms.SizeType.Percent, 33.33F));
		this.alignmentTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(
			System.Windows.Forms.SizeType.Percent, 33.33F));
		this.alignmentTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(
			System.Windows.Forms.SizeType.Percent, 33.34F));
		this.alignmentTable.Controls.Add(this.bottomRightRadio, 2, 2);
		this.alignmentTable.Controls.Add(this.topLeftRadio, 0, 0);
		this.alignmentTable.Controls.Add(this.bottomCenterRadio, 1, 2);
		this.alignmentTable.Controls.Add(this.topCenterRadio, 1, 0);
		this.alignmentTable.Controls.Add(this.bottomLeftRadio, 0, 2);
		this.alignmentTable.Controls.Add(this.topRightRadio, 2, 0);
		this.alignmentTable.Controls.Add(this.middleRightRadio, 2, 1);
		this.alignmentTable.Controls.Add(this.middleLeftRadio, 0, 1);
		this.alignmentTable.Controls.Add(this.middleCenterRadio, 1, 1);
		this.alignmentTable.Location = new System.Drawing.Point(148, 19);
		this.alignmentTable.Name = "alignmentTable";
		this.alignmentTable.RowCount = 3;
		this.alignmentTable.RowStyles.Add(new System.Windows.Forms.RowStyle(
			System.Windows.Forms.SizeType.Percent, 33.33F));
		this.alignmentTable.RowStyles.Add(new System.Windows.Forms.RowStyle(
			System.Windows.Forms.SizeType.Percent, 33.33F));
		this.alignmentTable.RowStyles.Add(new System.Windows.Forms.RowStyle(
			System.Windows.Forms.SizeType.Percent, 33.34F));
		this.alignmentTable.Size = new System.Drawing.Size(192, 100);
		this.alignmentTable.TabIndex = 121;
		//
		// bottomRightRadio
		//
		this.bottomRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.bottomRightRadio.Location = new System.Drawing.Point(129, 69);
		this.bottomRightRadio.Name = "bottomRightRadio";
		this.bottomRightRadio.Size = new System.Drawing.Size(53, 28);
		this.bottomRightRadio.TabIndex = 8;
		this.bottomRightRadio.Text = "右ソコ";
		this.bottomRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.bottomRightRadio.UseVisualStyleBackColor = true;
		//
		// topLeftRadio
		//
		this.topLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.topLeftRadio.Location = new System.Drawing.Point(3, 3);
		this.topLeftRadio.Name = "topLeftRadio";
		this.topLeftRadio.Size = new System.Drawing.Size(53, 27);
		this.topLeftRadio.TabIndex = 1;
		this.topLeftRadio.Text = "左ウエ";
		this.topLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.topLeftRadio.UseVisualStyleBackColor = true;
		//
		// bottomCenterRadio
		//
		this.bottomCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.bottomCenterRadio.Location = new System.Drawing.Point(66, 69);
		this.bottomCenterRadio.Name = "bottomCenterRadio";
		this.bottomCenterRadio.Size = new System.Drawing.Size(53, 28);
		this.bottomCenterRadio.TabIndex = 7;
		this.bottomCenterRadio.Text = "ソコ";
		this.bottomCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.bottomCenterRadio.UseVisualStyleBackColor = true;
		//
		// topCenterRadio
		//
		this.topCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.topCenterRadio.Checked = true;
		this.topCenterRadio.Location = new System.Drawing.Point(66, 3);
		this.topCenterRadio.Name = "topCenterRadio";
		this.topCenterRadio.Size = new System.Drawing.Size(53, 27);
		this.topCenterRadio.TabIndex = 2;
		this.topCenterRadio.TabStop = true;
		this.topCenterRadio.Text = "ウエ";
		this.topCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.topCenterRadio.UseVisualStyleBackColor = true;
		//
		// bottomLeftRadio
		//
		this.bottomLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.bottomLeftRadio.Location = new System.Drawing.Point(3, 69);
		this.bottomLeftRadio.Name = "bottomLeftRadio";
		this.bottomLeftRadio.Size = new System.Drawing.Size(53, 28);
		this.bottomLeftRadio.TabIndex = 6;
		this.bottomLeftRadio.Text = "左ソコ";
		this.bottomLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.bottomLeftRadio.UseVisualStyleBackColor = true;
		//
		// topRightRadio
		//
		this.topRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.topRightRadio.Location = new System.Drawing.Point(129, 3);
		this.topRightRadio.Name = "topRightRadio";
		this.topRightRadio.Size = new System.Drawing.Size(53, 27);
		this.topRightRadio.TabIndex = 3;
		this.topRightRadio.Text = "右ウエ";
		this.topRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.topRightRadio.UseVisualStyleBackColor = true;
		//
		// middleRightRadio
		//
		this.middleRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.middleRightRadio.Location = new System.Drawing.Point(129, 36);
		this.middleRightRadio.Name = "middleRightRadio";
		this.middleRightRadio.Size = new System.Drawing.Size(53, 27);
		this.middleRightRadio.TabIndex = 5;
		this.middleRightRadio.Text = "右ナカ";
		this.middleRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.middleRightRadio.UseVisualStyleBackColor = true;
		//
		// middleLeftRadio
		//
		this.middleLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.middleLeftRadio.Location = new System.Drawing.Point(3, 36);
		this.middleLeftRadio.Name = "middleLeftRadio";
		this.middleLeftRadio.Size = new System.Drawing.Size(53, 27);
		this.middleLeftRadio.TabIndex = 3;
		this.middleLeftRadio.Text = "左ナカ";
		this.middleLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.middleLeftRadio.UseVisualStyleBackColor = true;
		//
		// middleCenterRadio
		//
		this.middleCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
		this.middleCenterRadio.Location = new System.Drawing.Point(66, 36);
		this.middleCenterRadio.Name = "middleCenterRadio";
		this.middleCenterRadio.Size = new System.Drawing.Size(53, 27);
		this.middleCenterRadio.TabIndex = 4;
		this.middleCenterRadio.Text = "ナカ";
		this.middleCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.middleCenterRadio.UseVisualStyleBackColor = true;
		//
		// depthUpDown
		//
		this.depthUpDown.Location = new System.Drawing.Point(208, 155);
		this.depthUpDown.Maximum = new decimal(new int[] {
																999999,
																0,
																0,
																0});
		this.depthUpDown.Minimum = new decimal(new int[] {
																999999,
																0,
																0,
																-2147483648});
		this.depthUpDown.Name = "depthUpDown";
		this.depthUpDown.Size = new System.Drawing.Size(59, 19);
		this.depthUpDown.TabIndex = 125;
		this.depthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.depthUpDown.Value = new decimal(new int[] {
																999999,
																0,
																0,
																0});
		this.depthUpDown.Visible = false;
		//
		// alignmentLabel
		//
		this.alignmentLabel.AutoSize = true;
		this.alignmentLabel.Location = new System.Drawing.Point(41, 67);
		this.alignmentLabel.Name = "alignmentLabel";
		this.alignmentLabel.Size = new System.Drawing.Size(101, 12);
		this.alignmentLabel.TabIndex = 119;
		this.alignmentLabel.Text = "ガイド平面の配置";
		//
		// widthUpDown
		//
		this.widthUpDown.Location = new System.Drawing.Point(208, 130);
		this.widthUpDown.Maximum = new decimal(new int[] {
																999999,
																0,
																0,
																0});
		this.widthUpDown.Minimum = new decimal(new int[] {
																999999,
																0,
																0,
																-2147483648});
		this.widthUpDown.Name = "widthUpDown";
		this.widthUpDown.Size = new System.Drawing.Size(59, 19);
		this.widthUpDown.TabIndex = 124;
		this.widthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.widthUpDown.Value = new decimal(new int[] {
																999999,
																0,
																0,
																0});
		this.widthUpDown.Visible = false;
		//
		// sizeLabel
		//
		this.sizeLabel.AutoSize = true;
		this.sizeLabel.Location = new System.Drawing.Point(18, 146);
		this.sizeLabel.Name = "sizeLabel";
		this.sizeLabel.Size = new System.Drawing.Size(161, 12);
		this.sizeLabel.TabIndex = 122;
		this.sizeLabel.Text = "ガイド平面の幅・奥行き(mm)";
		this.sizeLabel.Visible = false;
		//
		// hideCancelTextCheck
		//
		this.hideCancelTextCheck.AutoSize = true;
		this.hideCancelTextCheck.Location = new System.Drawing.Point(17, 218);
		this.hideCancelTextCheck.Name = "hideCancelTextCheck";
		this.hideCancelTextCheck.Size = new System.Drawing.Size(162, 16);
		this.hideCancelTextCheck.TabIndex = 118;
		this.hideCancelTextCheck.Text = "キャンセル文字を表示しない";
		this.hideCancelTextCheck.UseVisualStyleBackColor = true;
		this.hideCancelTextCheck.Visible = false;
		//
		// hideAllocationTextCheck
		//
		this.hideAllocationTextCheck.AutoSize = true;
		this.hideAllocationTextCheck.Location = new System.Drawing.Point(17, 196);
		this.hideAllocationTextCheck.Name = "hideAllocationTextCheck";
		this.hideAllocationTextCheck.Size = new System.Drawing.Size(134, 16);
		this.hideAllocationTextCheck.TabIndex = 117;
		this.hideAllocationTextCheck.Text = "割振文字を表示しない";
		this.hideAllocationTextCheck.UseVisualStyleBackColor = true;
		this.hideAllocationTextCheck.Visible = false;
		//
		// intervalLabel
		//
		this.intervalLabel.AutoSize = true;
		this.intervalLabel.Location = new System.Drawing.Point(16, 261);
		this.intervalLabel.Name = "intervalLabel";
		this.intervalLabel.Size = new System.Drawing.Size(171, 12);
		this.intervalLabel.TabIndex = 116;
		this.intervalLabel.Text = "規定値の属性を使用する間隔(mm)";
		this.intervalLabel.Visible = false;
		//
		// intervalUpDown
		//
		this.intervalUpDown.Location = new System.Drawing.Point(193, 256);
		this.intervalUpDown.Maximum = new decimal(new int[] {
																99,
																0,
																0,
																0});
		this.intervalUpDown.Name = "intervalUpDown";
		this.intervalUpDown.Size = new System.Drawing.Size(44, 19);
		this.intervalUpDown.TabIndex = 115;
		this.intervalUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.intervalUpDown.Visible = false;
		//
		// escapeTextCheck
		//
		this.escapeTextCheck.AutoSize = true;
		this.escapeTextCheck.Location = new System.Drawing.Point(17, 174);
		this.escapeTextCheck.Name = "escapeTextCheck";
		this.escapeTextCheck.Size = new System.Drawing.Size(138, 16);
		this.escapeTextCheck.TabIndex = 114;
		this.escapeTextCheck.Text = "室内側に文字を逃がす";
		this.escapeTextCheck.UseVisualStyleBackColor = true;
		this.escapeTextCheck.Visible = false;
		//
		// nextColumnButton
		//
		this.nextColumnButton.Location = new System.Drawing.Point(571, 81);
		this.nextColumnButton.Name = "nextColumnButton";
		this.nextColumnButton.Size = new System.Drawing.Size(26, 21);
		this.nextColumnButton.TabIndex = 11;
		this.nextColumnButton.Text = "＞";
		this.nextColumnButton.UseVisualStyleBackColor = true;
		this.nextColumnButton.Click += this.NextColumnButton_Click;
		//
		// previousColumnButton
		//
		this.previousColumnButton.Location = new System.Drawing.Point(7, 81);
		this.previousColumnButton.Name = "previousColumnButton";
		this.previousColumnButton.Size = new System.Drawing.Size(26, 21);
		this.previousColumnButton.TabIndex = 10;
		this.previousColumnButton.Text = "＜";
		this.previousColumnButton.UseVisualStyleBackColor = true;
		this.previousColumnButton.Click += this.PreviousColumnButton_Click;
		//
		// columnSheet
		//
		this.columnSheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.columnSheet.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)
			(resources.GetObject("hfp.Data")));
		this.columnSheet.Location = new System.Drawing.Point(34, 81);
		this.columnSheet.Name = "columnSheet";
		this.columnSheet.Size = new System.Drawing.Size(536, 22);
		this.columnSheet.TabIndex = 9;
		this.columnSheet.CellNotify += this.ColumnSheet_CellNotify;
		//
		// addButton
		//
		this.addButton.Location = new System.Drawing.Point(533, 125);
		this.addButton.Name = "addButton";
		this.addButton.Size = new System.Drawing.Size(64, 20);
		this.addButton.TabIndex = 8;
		this.addButton.Text = "追加(&A)";
		this.addButton.UseVisualStyleBackColor = true;
		this.addButton.Click += this.AddButton_Click;
		//
		// itemPathCombo
		//
		this.itemPathCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.itemPathCombo.FormattingEnabled = true;
		this.itemPathCombo.IntegralHeight = false;
		this.itemPathCombo.Location = new System.Drawing.Point(7, 44);
		this.itemPathCombo.MaxDropDownItems = 30;
		this.itemPathCombo.Name = "itemPathCombo";
		this.itemPathCombo.Size = new System.Drawing.Size(590, 20);
		this.itemPathCombo.TabIndex = 7;
		this.itemPathCombo.SelectedIndexChanged += this.ItemPathCombo_SelectedIndexChanged;
		//
		// okButton
		//
		this.okButton.Location = new System.Drawing.Point(557, 18);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(75, 23);
		this.okButton.TabIndex = 16;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += this.OkButton_Click;
		//
		// cancelButton
		//
		this.cancelButton.Location = new System.Drawing.Point(467, 18);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(75, 23);
		this.cancelButton.TabIndex = 17;
		this.cancelButton.Text = "キャンセル";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += this.CancelButton_Click;
		//
		// avoidCornerCheck
		//
		this.avoidCornerCheck.AutoSize = true;
		this.avoidCornerCheck.Location = new System.Drawing.Point(12, 83);
		this.avoidCornerCheck.Name = "avoidCornerCheck";
		this.avoidCornerCheck.Size = new System.Drawing.Size(120, 16);
		this.avoidCornerCheck.TabIndex = 18;
		this.avoidCornerCheck.Text = "入隅を避けて配置";
		this.avoidCornerCheck.UseVisualStyleBackColor = true;
		//
		// spacingLabel
		//
		this.spacingLabel.AutoSize = true;
		this.spacingLabel.Location = new System.Drawing.Point(328, 83);
		this.spacingLabel.Name = "spacingLabel";
		this.spacingLabel.Size = new System.Drawing.Size(25, 12);
		this.spacingLabel.TabIndex = 19;
		this.spacingLabel.Text = "間隔";
		//
		// spacingText
		//
		this.spacingText.Location = new System.Drawing.Point(359, 80);
		this.spacingText.Name = "spacingText";
		this.spacingText.ReadOnly = true;
		this.spacingText.Size = new System.Drawing.Size(70, 19);
		this.spacingText.TabIndex = 20;
		this.spacingText.Text = "450";
		this.spacingText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.spacingText.WordWrap = false;
		//
		// spacingUnitLabel
		//
		this.spacingUnitLabel.AutoSize = true;
		this.spacingUnitLabel.Location = new System.Drawing.Point(435, 83);
		this.spacingUnitLabel.Name = "spacingUnitLabel";
		this.spacingUnitLabel.Size = new System.Drawing.Size(16, 12);
		this.spacingUnitLabel.TabIndex = 21;
		this.spacingUnitLabel.Text = "mm";
		//
		// SheetSettingsForm
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(643, 421);
		this.Controls.Add(this.spacingUnitLabel);
		this.Controls.Add(this.spacingText);
		this.Controls.Add(this.spacingLabel);
		this.Controls.Add(this.avoidCornerCheck);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.surfaceRadio);
		this.Controls.Add(this.textRadio);
		this.Controls.Add(this.dimensionPanel);
		this.Controls.Add(this.guidePanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
		this.MaximizeBox = false;
		this.Name = "SheetSettingsForm";
		this.Text = "三軸視ガイド属性";
		this.dimensionPanel.ResumeLayout(false);
		this.dimensionPanel.PerformLayout();
		this.guidePanel.ResumeLayout(false);
		this.guidePanel.PerformLayout();
		this.alignmentPanel.ResumeLayout(false);
		this.alignmentPanel.PerformLayout();
		this.alignmentTable.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.depthUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.columnSheet)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
#pragma warning restore 109
