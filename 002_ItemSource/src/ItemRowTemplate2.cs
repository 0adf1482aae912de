/// <summary>
/// Builds a MultiRow row template 1059 wide and 50 high, placing checkbox, drop-down, label and
/// custom cells at fixed positions; the constructor creates all of them through
/// InitializeComponent, and cell names and captions come from StringResourceLoader lookups.
/// </summary>
[System.ComponentModel.ToolboxItem(true)]
internal sealed class ItemRowTemplate2 : GrapeCity.Win.MultiRow.Template
{
    private System.ComponentModel.IContainer components;

    public ItemRowTemplate2()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Multirow デザイナー サポートを対象とする


    /// <summary>
    /// Cells are added in creation order, not left-to-right, so ラベル15 (x=55) and ラベル16 (x=384) come
    /// last and their TabIndex values of 14 and 15 put them last in tab order.
    /// </summary>
    private void InitializeComponent()
    {
        GrapeCity.Win.MultiRow.CellStyle cellStyle = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.Border border = new GrapeCity.Win.MultiRow.Border();
        GrapeCity.Win.MultiRow.CellStyle cellStyle1 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.ThreeDBorder threeDBorder = new GrapeCity.Win.MultiRow.ThreeDBorder();
        GrapeCity.Win.MultiRow.CellStyle cellStyle2 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.ThreeDBorder threeDBorder1 = new GrapeCity.Win.MultiRow.ThreeDBorder();
        GrapeCity.Win.MultiRow.CellStyle cellStyle3 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.ThreeDBorder threeDBorder2 = new GrapeCity.Win.MultiRow.ThreeDBorder();
        GrapeCity.Win.MultiRow.CellStyle cellStyle4 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.ThreeDBorder threeDBorder3 = new GrapeCity.Win.MultiRow.ThreeDBorder();
        次_0 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        let0 = new SelectableComboBoxCell();
        ラベル1 = new GrapeCity.Win.MultiRow.LabelCell();
        テーブルセルアイコン1 = new NeedleCell();
        ラベル2 = new GrapeCity.Win.MultiRow.LabelCell();
        let1 = new SelectableComboBoxCell();
        ラベル4 = new GrapeCity.Win.MultiRow.LabelCell();
        let2 = new SelectableComboBoxCell();
        リベット = new GrapeCity.Win.MultiRow.LabelCell();
        次_1 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        次_2 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        次_3 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        次_4 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        ラベル14 = new GrapeCity.Win.MultiRow.LabelCell();
        ラベル15 = new GrapeCity.Win.MultiRow.LabelCell();
        ラベル16 = new GrapeCity.Win.MultiRow.LabelCell();
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).BackColor = System.Drawing.SystemColors.Control;
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(次_0);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(let0);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(テーブルセルアイコン1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル2);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(let1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル4);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(let2);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(リベット);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(次_1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(次_2);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(次_3);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(次_4);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル14);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル15);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(ラベル16);
        cellStyle.Border = border;
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).DefaultCellStyle = cellStyle;
        this.Row.Height = 50;
        // 
        // 次_0
        // 
        次_0.Location = new System.Drawing.Point(0, 14);
        次_0.Name = StringResourceLoader.LookupString(-622446841);
        次_0.Size = new System.Drawing.Size(47, 21);
        次_0.TabIndex = 0;
        次_0.Text = StringResourceLoader.LookupString(-622446931);
        // 
        // let0
        // 
        let0.DropDownStyle = GrapeCity.Win.MultiRow.MultiRowComboBoxStyle.DropDownList;
        this.let0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        let0.Location = new System.Drawing.Point(72, 13);
        let0.MaxDropDownItems = 30;
        let0.Name = StringResourceLoader.LookupString(-622447058);
        this.let0.SetSelectedIndex(0);
        let0.Size = new System.Drawing.Size(80, 25);
        threeDBorder.ThreeDEffect = GrapeCity.Win.MultiRow.ThreeDEffect.Flat;
        cellStyle1.Border = threeDBorder;
        cellStyle1.SelectionBackColor = System.Drawing.Color.White;
        cellStyle1.SelectionForeColor = System.Drawing.Color.Black;
        cellStyle1.BackColor = System.Drawing.Color.White;
        this.let0.Style = cellStyle1;
        let0.TabIndex = 1;
        // 
        // ラベル1
        // 
        ラベル1.Location = new System.Drawing.Point(152, 14);
        ラベル1.Name = StringResourceLoader.LookupString(-622446050);
        ラベル1.Size = new System.Drawing.Size(16, 21);
        ラベル1.TabIndex = 2;
        ラベル1.Value = StringResourceLoader.LookupString(-622446922);
        // 
        // テーブルセルアイコン1
        // 
        this.テーブルセルアイコン1.Location = new System.Drawing.Point(168, 10);
        this.テーブルセルアイコン1.SetGauge(null);
        this.テーブルセルアイコン1.Name = StringResourceLoader.LookupString(-622446698);
        this.テーブルセルアイコン1.Size = new System.Drawing.Size(30, 30);
        threeDBorder1.ThreeDEffect = GrapeCity.Win.MultiRow.ThreeDEffect.Flat;
        cellStyle2.Border = threeDBorder1;
        this.テーブルセルアイコン1.Style = cellStyle2;
        this.テーブルセルアイコン1.TabIndex = 3;
        // 
        // ラベル2
        // 
        ラベル2.Location = new System.Drawing.Point(215, 14);
        ラベル2.Name = StringResourceLoader.LookupString(-622446652);
        ラベル2.Size = new System.Drawing.Size(58, 21);
        ラベル2.TabIndex = 4;
        ラベル2.Value = StringResourceLoader.LookupString(-622446975);
        // 
        // let1
        // 
        let1.DropDownStyle = GrapeCity.Win.MultiRow.MultiRowComboBoxStyle.DropDownList;
        this.let1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        let1.Location = new System.Drawing.Point(273, 13);
        let1.MaxDropDownItems = 30;
        let1.Name = StringResourceLoader.LookupString(-622447097);
        this.let1.SetSelectedIndex(0);
        let1.Size = new System.Drawing.Size(80, 25);
        threeDBorder2.ThreeDEffect = GrapeCity.Win.MultiRow.ThreeDEffect.Flat;
        cellStyle3.Border = threeDBorder2;
        cellStyle3.SelectionBackColor = System.Drawing.Color.White;
        cellStyle3.SelectionForeColor = System.Drawing.Color.Black;
        cellStyle3.BackColor = System.Drawing.Color.White;
        this.let1.Style = cellStyle3;
        let1.TabIndex = 5;
        // 
        // ラベル4
        // 
        ラベル4.Location = new System.Drawing.Point(353, 14);
        ラベル4.Name = StringResourceLoader.LookupString(-622446960);
        ラベル4.Size = new System.Drawing.Size(17, 21);
        ラベル4.TabIndex = 6;
        ラベル4.Value = StringResourceLoader.LookupString(-622446877);
        // 
        // let2
        // 
        let2.DropDownStyle = GrapeCity.Win.MultiRow.MultiRowComboBoxStyle.DropDownList;
        this.let2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        let2.Location = new System.Drawing.Point(411, 13);
        let2.MaxDropDownItems = 30;
        let2.Name = StringResourceLoader.LookupString(-622446997);
        this.let2.SetSelectedIndex(0);
        let2.Size = new System.Drawing.Size(80, 25);
        threeDBorder3.ThreeDEffect = GrapeCity.Win.MultiRow.ThreeDEffect.Flat;
        cellStyle4.Border = threeDBorder3;
        cellStyle4.SelectionBackColor = System.Drawing.Color.White;
        cellStyle4.SelectionForeColor = System.Drawing.Color.Black;
        cellStyle4.BackColor = System.Drawing.Color.White;
        this.let2.Style = cellStyle4;
        let2.TabIndex = 7;
        // 
        // リベット
        // 
        リベット.Location = new System.Drawing.Point(491, 14);
        リベット.Name = StringResourceLoader.LookupString(-622446870);
        リベット.Size = new System.Drawing.Size(16, 21);
        リベット.TabIndex = 8;
        リベット.Value = StringResourceLoader.LookupString(-622446922);
        // 
        // 次_1
        // 
        this.次_1.Location = new System.Drawing.Point(528, 14);
        this.次_1.Name = StringResourceLoader.LookupString(-622446667);
        this.次_1.Size = new System.Drawing.Size(129, 21);
        this.次_1.TabIndex = 9;
        this.次_1.Text = StringResourceLoader.LookupString(-622446851);
        // 
        // 次_2
        // 
        this.次_2.Location = new System.Drawing.Point(657, 14);
        this.次_2.Name = StringResourceLoader.LookupString(-622446822);
        this.次_2.Size = new System.Drawing.Size(124, 21);
        this.次_2.TabIndex = 10;
        this.次_2.Text = StringResourceLoader.LookupString(-622446892);
        // 
        // 次_3
        // 
        this.次_3.Location = new System.Drawing.Point(781, 14);
        this.次_3.Name = StringResourceLoader.LookupString(-622446727);
        this.次_3.Size = new System.Drawing.Size(148, 21);
        this.次_3.TabIndex = 11;
        this.次_3.Text = StringResourceLoader.LookupString(-622447315);
        // 
        // 次_4
        // 
        this.次_4.Location = new System.Drawing.Point(929, 14);
        this.次_4.Name = StringResourceLoader.LookupString(-622446764);
        this.次_4.Size = new System.Drawing.Size(125, 21);
        this.次_4.TabIndex = 12;
        this.次_4.Text = StringResourceLoader.LookupString(-622447354);
        // 
        // ラベル14
        // 
        ラベル14.Location = new System.Drawing.Point(1054, 14);
        ラベル14.Name = StringResourceLoader.LookupString(-622445927);
        ラベル14.Size = new System.Drawing.Size(5, 21);
        ラベル14.TabIndex = 13;
        // 
        // ラベル15
        // 
        ラベル15.Location = new System.Drawing.Point(55, 14);
        ラベル15.Name = StringResourceLoader.LookupString(-622446605);
        ラベル15.Size = new System.Drawing.Size(17, 21);
        ラベル15.TabIndex = 14;
        ラベル15.Value = StringResourceLoader.LookupString(-622447263);
        // 
        // ラベル16
        // 
        ラベル16.Location = new System.Drawing.Point(384, 14);
        ラベル16.Name = StringResourceLoader.LookupString(-622446629);
        ラベル16.Size = new System.Drawing.Size(27, 21);
        ラベル16.TabIndex = 15;
        ラベル16.Value = StringResourceLoader.LookupString(-622447256);
        base.Width = 1059;
    }
    #endregion

    private GrapeCity.Win.MultiRow.CheckBoxCell 次_0;
    private SelectableComboBoxCell let0;
    private GrapeCity.Win.MultiRow.LabelCell ラベル1;
    private NeedleCell テーブルセルアイコン1;
    private GrapeCity.Win.MultiRow.LabelCell ラベル2;
    private SelectableComboBoxCell let1;
    private GrapeCity.Win.MultiRow.LabelCell ラベル4;
    private SelectableComboBoxCell let2;
    private GrapeCity.Win.MultiRow.LabelCell リベット;
    private GrapeCity.Win.MultiRow.CheckBoxCell 次_1;
    private GrapeCity.Win.MultiRow.CheckBoxCell 次_2;
    private GrapeCity.Win.MultiRow.CheckBoxCell 次_3;
    private GrapeCity.Win.MultiRow.CheckBoxCell 次_4;
    private GrapeCity.Win.MultiRow.LabelCell ラベル14;
    private GrapeCity.Win.MultiRow.LabelCell ラベル15;
    private GrapeCity.Win.MultiRow.LabelCell ラベル16;
}
