/*
 * Builds a MultiRow template whose single 178 by 50 pixel row holds, left to right, a label, a
 * flat drop-down combo box cell, a second label and a narrow trailing label.
 */
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;
using System.Drawing;
using System.ComponentModel;

[global::System.ComponentModel.ToolboxItem(true)]
internal sealed class ComboFieldTemplate : GrapeCity.Win.MultiRow.Template
{
    #nullable enable annotations
    private global::System.ComponentModel.IContainer? components = null;
    #nullable restore annotations

    private LabelCell layerLabel;

	private SelectableComboBoxCell layerComboBox;

	private LabelCell colorLabel;

	private LabelCell separatorLabel;

	public ComboFieldTemplate()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components!.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Each cell's X is the previous cell's X plus its width (0+53=53, 53+98=151, 151+22=173,
	/// 173+5=178), so the last cell ends exactly at the template width set at the end.
	/// </summary>
	private void InitializeComponent()
	{
		GrapeCity.Win.MultiRow.CellStyle cellStyle = new CellStyle();
		GrapeCity.Win.MultiRow.Border border = new Border();
		GrapeCity.Win.MultiRow.CellStyle cellStyle2 = new CellStyle();
		GrapeCity.Win.MultiRow.ThreeDBorder threeDBorder = new ThreeDBorder();
		layerLabel = new LabelCell();
		layerComboBox = new SelectableComboBoxCell();
		colorLabel = new LabelCell();
		separatorLabel = new LabelCell();
		base.Row.BackColor = System.Drawing.SystemColors.Control;
		base.Row.Cells.Add(layerLabel);
		base.Row.Cells.Add(layerComboBox);
		base.Row.Cells.Add(colorLabel);
		base.Row.Cells.Add(separatorLabel);
		cellStyle.Border = border;
		base.Row.DefaultCellStyle = cellStyle;
		base.Row.Height = 50;
		layerLabel.Location = new System.Drawing.Point(0, 15);
		layerLabel.Name = StringResourceLoader.LookupString(-622446050);
		layerLabel.Size = new System.Drawing.Size(53, 21);
		layerLabel.TabIndex = 0;
		layerLabel.Value = "画層：";
		layerComboBox.DropDownStyle = GrapeCity.Win.MultiRow.MultiRowComboBoxStyle.DropDown;
		layerComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		layerComboBox.Location = new System.Drawing.Point(53, 13);
		layerComboBox.MaxDropDownItems = 30;
		layerComboBox.Name = StringResourceLoader.LookupString(-622445967);
		layerComboBox.SetSelectedIndex(0);
		layerComboBox.Size = new System.Drawing.Size(98, 25);
		cellStyle2.BackColor = System.Drawing.Color.White;
		threeDBorder.ThreeDEffect = GrapeCity.Win.MultiRow.ThreeDEffect.Raised;
		cellStyle2.Border = threeDBorder;
		cellStyle2.SelectionForeColor = System.Drawing.Color.Black;
		layerComboBox.Style = cellStyle2;
		layerComboBox.TabIndex = 1;
		colorLabel.Location = new System.Drawing.Point(151, 15);
		colorLabel.Name = "vert_label";
		colorLabel.Size = new System.Drawing.Size(22, 21);
		colorLabel.TabIndex = 2;
		colorLabel.Value = "色";
		separatorLabel.Location = new System.Drawing.Point(173, 15);
		separatorLabel.Name = StringResourceLoader.LookupString(-622445927);
		separatorLabel.Size = new System.Drawing.Size(5, 21);
		separatorLabel.TabIndex = 3;
		base.Width = 178;
	}
}
