/*
 * Defines the layout of one MultiRow row, 855 pixels wide and 50 high, as two bands of cells. The
 * top band (y=4) holds a caption, a wide product combo box, an add-row button and a thin trailing
 * label. The bottom band (y=25) holds the type combo box, nine check box/label pairs and a
 * delete-row button. InitializeComponent creates every cell, adds it to Row.Cells and then sets
 * its position, size and tab order.
 */
using System.ComponentModel;
using System.Drawing;
using GrapeCity.Win.MultiRow;

/// <summary>
/// 実際のフォーム テンプレートを表します。
/// </summary>
[ToolboxItem(true)]
internal sealed class ItemRowTemplate : Template
{
    //コンテナ
    private System.ComponentModel.IContainer components = null;

	#region 定義体
	/// <summary>
	/// Caption cell shown at (0,4), directly above cmbCellType at (0,25) and with the same
	/// 171-pixel width.
	/// </summary>
	private GrapeCity.Win.MultiRow.LabelCell typeLabelCell;
    /// <summary> メインのMultiRow コントロールが表示される実際のフォーム テンプレートcell(名称コード)</summary>
    private SelectableComboBoxCell cmbCellType;
	/// <summary> メインのMultiRow コントロールが表示される実際のフォーム テンプレートcell(製品</summary>
	private SelectableComboBoxCell cmbCellSeihinn;
	/// <summary>
	/// A 10-pixel spacer at x=771, where the product combo ends (171+600), so the buttons start at
	/// x=781.
	/// </summary>
	private GrapeCity.Win.MultiRow.LabelCell labelCellBlank;
	/// <summary>
	/// The add button sits in the top band and the delete button at the same x in the bottom band.
	/// </summary>
	private GrapeCity.Win.MultiRow.ButtonCell buttonCellAdd;
	private GrapeCity.Win.MultiRow.ButtonCell buttonCellDelete;
	private GrapeCity.Win.MultiRow.LabelCell labelCellShouhyoup;
	/// <summary>
	/// Each check box is 50 wide and its label 10 wide, so the pairs repeat every 60 pixels from
	/// x=171 to 711, and the last label ends at 771.
	/// </summary>
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxKaishaKirikae;
	private GrapeCity.Win.MultiRow.LabelCell labelCellKaishaKirikae;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkMcode;
	private GrapeCity.Win.MultiRow.LabelCell labelMcode;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellSheisaku;
	private GrapeCity.Win.MultiRow.LabelCell labelCellSheisaku;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxChoukaChousei;
	private GrapeCity.Win.MultiRow.LabelCell labelChoukaChousei;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellHourim;
	private GrapeCity.Win.MultiRow.LabelCell labelCellHourim;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellBin;
	private GrapeCity.Win.MultiRow.LabelCell labelCellBin;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellAmprixClamp;
	private GrapeCity.Win.MultiRow.LabelCell labelCellAmprixClamp;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellConector;
	private GrapeCity.Win.MultiRow.LabelCell labelCellConector;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellCada;
	private GrapeCity.Win.MultiRow.LabelCell labelCellCada;
	private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCellMisc;
	private GrapeCity.Win.MultiRow.LabelCell labelCellMisc;

	#endregion

	public ItemRowTemplate()
	{
		// All cells and their layout are built here, so they exist as soon as the template is
		// constructed.
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The component container is released only when it was created.
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        GrapeCity.Win.MultiRow.CellStyle cellStyle1 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.Border border1 = new GrapeCity.Win.MultiRow.Border();
        GrapeCity.Win.MultiRow.CellStyle cellStyle2 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.CellStyle cellStyle3 = new GrapeCity.Win.MultiRow.CellStyle();
        this.typeLabelCell = new GrapeCity.Win.MultiRow.LabelCell();
        this.labelCellBlank = new GrapeCity.Win.MultiRow.LabelCell();
        this.buttonCellAdd = new GrapeCity.Win.MultiRow.ButtonCell();
        this.buttonCellDelete = new GrapeCity.Win.MultiRow.ButtonCell();
        this.cmbCellType = new SelectableComboBoxCell();
        this.cmbCellSeihinn = new SelectableComboBoxCell();
        this.labelCellShouhyoup = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxKaishaKirikae = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellKaishaKirikae = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkMcode = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelMcode = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellSheisaku = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellSheisaku = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxChoukaChousei = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelChoukaChousei = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellHourim = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellHourim = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellBin = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellBin = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellAmprixClamp = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellAmprixClamp = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellConector = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellConector = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellCada = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellCada = new GrapeCity.Win.MultiRow.LabelCell();
        this.checkBoxCellMisc = new GrapeCity.Win.MultiRow.CheckBoxCell();
        this.labelCellMisc = new GrapeCity.Win.MultiRow.LabelCell();
        this.Row.BackColor = System.Drawing.SystemColors.Control;
        this.Row.Cells.Add(typeLabelCell);
        this.Row.Cells.Add(this.cmbCellType);
        this.Row.Cells.Add(this.cmbCellSeihinn);
        this.Row.Cells.Add(labelCellBlank);
        this.Row.Cells.Add(buttonCellAdd);
        this.Row.Cells.Add(buttonCellDelete);
        this.Row.Cells.Add(labelCellShouhyoup);
        this.Row.Cells.Add(checkBoxKaishaKirikae);
        this.Row.Cells.Add(labelCellKaishaKirikae);
        this.Row.Cells.Add(checkMcode);
        this.Row.Cells.Add(labelMcode);
        this.Row.Cells.Add(checkBoxCellSheisaku);
        this.Row.Cells.Add(labelCellSheisaku);
        this.Row.Cells.Add(checkBoxChoukaChousei);
        this.Row.Cells.Add(labelChoukaChousei);
        this.Row.Cells.Add(checkBoxCellHourim);
        this.Row.Cells.Add(labelCellHourim);
        this.Row.Cells.Add(checkBoxCellBin);
        this.Row.Cells.Add(labelCellBin);
        this.Row.Cells.Add(checkBoxCellAmprixClamp);
        this.Row.Cells.Add(labelCellAmprixClamp);
        this.Row.Cells.Add(checkBoxCellConector);
        this.Row.Cells.Add(labelCellConector);
        this.Row.Cells.Add(checkBoxCellCada);
        this.Row.Cells.Add(labelCellCada);
        this.Row.Cells.Add(checkBoxCellMisc);
        this.Row.Cells.Add(labelCellMisc);
        cellStyle1.Border = border1;
        this.Row.DefaultCellStyle = cellStyle1;
        this.Row.Height = 50;
        // 
        // typeLabelCell
        // 
        this.typeLabelCell.Location = new System.Drawing.Point(0, 4);
        this.typeLabelCell.Name = StringResourceLoader.LookupString(-622450880);
        this.typeLabelCell.Size = new System.Drawing.Size(171, 21);
        this.typeLabelCell.TabIndex = 17;
        this.typeLabelCell.Value = "名称・コード";
        // 
        // labelCellBlank
        // 
        this.labelCellBlank.Location = new System.Drawing.Point(771, 0);
        this.labelCellBlank.Name = StringResourceLoader.LookupString(-622450921);
        this.labelCellBlank.Size = new System.Drawing.Size(10, 21);
        this.labelCellBlank.TabIndex = 32;
        // 
        // buttonCellAdd
        // 
        this.buttonCellAdd.Location = new System.Drawing.Point(781, 4);
        this.buttonCellAdd.Name = StringResourceLoader.LookupString(-622450853);
        this.buttonCellAdd.Size = new System.Drawing.Size(69, 21);
        this.buttonCellAdd.TabIndex = 30;
        this.buttonCellAdd.Value = "行の追加";
        // 
        // buttonCellDelete
        // 
        this.buttonCellDelete.Location = new System.Drawing.Point(781, 25);
        this.buttonCellDelete.Name = StringResourceLoader.LookupString(-622450837);
        this.buttonCellDelete.Size = new System.Drawing.Size(69, 21);
        this.buttonCellDelete.TabIndex = 31;
        this.buttonCellDelete.Value = "行の削除";
        // 
        // cmbCellType
        // 
        this.cmbCellType.Location = new System.Drawing.Point(0, 25);
        this.cmbCellType.MaxDropDownItems = 30;
        this.cmbCellType.Name = StringResourceLoader.LookupString(-622450907);
        this.cmbCellType.SetSelectedIndex(0);
        this.cmbCellType.Size = new System.Drawing.Size(171, 21);
        cellStyle2.BackColor = System.Drawing.Color.White;
        cellStyle2.SelectionForeColor = System.Drawing.Color.Black;
        this.cmbCellType.Style = cellStyle2;
        this.cmbCellType.TabIndex = 18;
        // 
        // cmbCellSeihinn
        // 
        this.cmbCellSeihinn.Location = new System.Drawing.Point(171, 4);
        this.cmbCellSeihinn.MaxDropDownItems = 30;
        this.cmbCellSeihinn.Name = StringResourceLoader.LookupString(-622450884);
        this.cmbCellSeihinn.SetSelectedIndex(0);
        this.cmbCellSeihinn.Size = new System.Drawing.Size(600, 21);
        cellStyle3.BackColor = System.Drawing.Color.White;
        cellStyle3.SelectionForeColor = System.Drawing.Color.Black;
        this.cmbCellSeihinn.Style = cellStyle3;
        this.cmbCellSeihinn.TabIndex = 19;
        // 
        // labelCellShouhyoup
        // 
        this.labelCellShouhyoup.Location = new System.Drawing.Point(850, 4);
        this.labelCellShouhyoup.Name = StringResourceLoader.LookupString(-622445927);
        this.labelCellShouhyoup.Size = new System.Drawing.Size(5, 21);
        this.labelCellShouhyoup.TabIndex = 35;
        // 
        // checkBoxKaishaKirikae
        // 
        this.checkBoxKaishaKirikae.Location = new System.Drawing.Point(171, 25);
        this.checkBoxKaishaKirikae.Name = StringResourceLoader.LookupString(-622450764);
        this.checkBoxKaishaKirikae.Size = new System.Drawing.Size(50, 21);
        this.checkBoxKaishaKirikae.TabIndex = 36;
        // 
        // labelCellKaishaKirikae
        // 
        this.labelCellKaishaKirikae.Location = new System.Drawing.Point(221, 25);
        this.labelCellKaishaKirikae.Name = StringResourceLoader.LookupString(-622451108);
        this.labelCellKaishaKirikae.Size = new System.Drawing.Size(10, 21);
        this.labelCellKaishaKirikae.TabIndex = 37;
        // 
        // checkMcode
        // 
        this.checkMcode.Location = new System.Drawing.Point(231, 25);
        this.checkMcode.Name = StringResourceLoader.LookupString(-622450803);
        this.checkMcode.Size = new System.Drawing.Size(50, 21);
        this.checkMcode.TabIndex = 38;
        // 
        // labelMcode
        // 
        this.labelMcode.Location = new System.Drawing.Point(281, 25);
        this.labelMcode.Name = StringResourceLoader.LookupString(-622451013);
        this.labelMcode.Size = new System.Drawing.Size(10, 21);
        this.labelMcode.TabIndex = 39;
        // 
        // checkBoxCellSheisaku
        // 
        this.checkBoxCellSheisaku.Location = new System.Drawing.Point(291, 25);
        this.checkBoxCellSheisaku.Name = StringResourceLoader.LookupString(-622450718);
        this.checkBoxCellSheisaku.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellSheisaku.TabIndex = 40;
        // 
        // labelCellSheisaku
        // 
        this.labelCellSheisaku.Location = new System.Drawing.Point(341, 25);
        this.labelCellSheisaku.Name = StringResourceLoader.LookupString(-622451050);
        this.labelCellSheisaku.Size = new System.Drawing.Size(10, 21);
        this.labelCellSheisaku.TabIndex = 41;
        // 
        // checkBoxChoukaChousei
        // 
        this.checkBoxChoukaChousei.Location = new System.Drawing.Point(351, 25);
        this.checkBoxChoukaChousei.Name = StringResourceLoader.LookupString(-622450693);
        this.checkBoxChoukaChousei.Size = new System.Drawing.Size(50, 21);
        this.checkBoxChoukaChousei.TabIndex = 42;
        // 
        // labelChoukaChousei
        // 
        this.labelChoukaChousei.Location = new System.Drawing.Point(401, 25);
        this.labelChoukaChousei.Name = StringResourceLoader.LookupString(-622450955);
        this.labelChoukaChousei.Size = new System.Drawing.Size(10, 21);
        this.labelChoukaChousei.TabIndex = 43;
        // 
        // checkBoxCellHourim
        // 
        this.checkBoxCellHourim.Location = new System.Drawing.Point(411, 25);
        this.checkBoxCellHourim.Name = StringResourceLoader.LookupString(-622450736);
        this.checkBoxCellHourim.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellHourim.TabIndex = 44;
        // 
        // labelCellHourim
        // 
        this.labelCellHourim.Location = new System.Drawing.Point(461, 25);
        this.labelCellHourim.Name = StringResourceLoader.LookupString(-622450992);
        this.labelCellHourim.Size = new System.Drawing.Size(10, 21);
        this.labelCellHourim.TabIndex = 45;
        // 
        // checkBoxCellBin
        // 
        this.checkBoxCellBin.Location = new System.Drawing.Point(471, 25);
        this.checkBoxCellBin.Name = StringResourceLoader.LookupString(-622451159);
        this.checkBoxCellBin.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellBin.TabIndex = 46;
        // 
        // labelCellBin
        // 
        this.labelCellBin.Location = new System.Drawing.Point(521, 25);
        this.labelCellBin.Name = StringResourceLoader.LookupString(-622451409);
        this.labelCellBin.Size = new System.Drawing.Size(10, 21);
        this.labelCellBin.TabIndex = 47;
        // 
        // checkBoxCellAmprixClamp
        // 
        this.checkBoxCellAmprixClamp.Location = new System.Drawing.Point(531, 25);
        this.checkBoxCellAmprixClamp.Name = StringResourceLoader.LookupString(-622451138);
        this.checkBoxCellAmprixClamp.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellAmprixClamp.TabIndex = 48;
        // 
        // labelCellAmprixClamp
        // 
        this.labelCellAmprixClamp.Location = new System.Drawing.Point(581, 25);
        this.labelCellAmprixClamp.Name = StringResourceLoader.LookupString(-622451446);
        this.labelCellAmprixClamp.Size = new System.Drawing.Size(10, 21);
        this.labelCellAmprixClamp.TabIndex = 49;
        // 
        // checkBoxCellConector
        // 
        this.checkBoxCellConector.Location = new System.Drawing.Point(591, 25);
        this.checkBoxCellConector.Name = StringResourceLoader.LookupString(-622451177);
        this.checkBoxCellConector.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellConector.TabIndex = 50;
        // 
        // labelCellConector
        // 
        this.labelCellConector.Location = new System.Drawing.Point(641, 25);
        this.labelCellConector.Name = StringResourceLoader.LookupString(-622451351);
        this.labelCellConector.Size = new System.Drawing.Size(10, 21);
        this.labelCellConector.TabIndex = 51;
        // 
        // checkBoxCellCada
        // 
        this.checkBoxCellCada.Location = new System.Drawing.Point(651, 25);
        this.checkBoxCellCada.Name = StringResourceLoader.LookupString(-622451092);
        this.checkBoxCellCada.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellCada.TabIndex = 52;
        // 
        // labelCellCada
        // 
        this.labelCellCada.Location = new System.Drawing.Point(701, 25);
        this.labelCellCada.Name = StringResourceLoader.LookupString(-622451388);
        this.labelCellCada.Size = new System.Drawing.Size(10, 21);
        this.labelCellCada.TabIndex = 53;
        // 
        // checkBoxCellMisc
        // 
        this.checkBoxCellMisc.Location = new System.Drawing.Point(711, 25);
        this.checkBoxCellMisc.Name = StringResourceLoader.LookupString(-622451131);
        this.checkBoxCellMisc.Size = new System.Drawing.Size(50, 21);
        this.checkBoxCellMisc.TabIndex = 54;
        // 
        // labelCellMisc
        // 
        this.labelCellMisc.Location = new System.Drawing.Point(761, 25);
        this.labelCellMisc.Name = StringResourceLoader.LookupString(-622451293);
        this.labelCellMisc.Size = new System.Drawing.Size(10, 21);
        this.labelCellMisc.TabIndex = 55;
        this.Width = 855;
    }
    #endregion

}
