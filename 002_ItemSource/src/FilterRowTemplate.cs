/*
 * Defines a MultiRow row template: one 764-wide, 50-high row holding two radio groups, a check
 * box, three buttons and two narrow labels, all at y=15. Cell names, captions and radio items are
 * looked up from StringResourceLoader by numeric key. TabIndex runs 0 to 7 in add order, so
 * buttonCell2 (x=558) is tabbed to before buttonCell3 (x=478).
 */
using GrapeCity.Win.MultiRow;

/// <summary>
/// FilterRowTemplate のテンプレートを表すクラスです。
/// </summary>
[System.ComponentModel.ToolboxItem(true)]
internal sealed class FilterRowTemplate : GrapeCity.Win.MultiRow.Template
{
    private System.ComponentModel.IContainer components;
    private GrapeCity.Win.MultiRow.RadioGroupCell radioGroupCell1;
    private GrapeCity.Win.MultiRow.CheckBoxCell checkBoxCell1;
    private GrapeCity.Win.MultiRow.ButtonCell buttonCell1;
    private GrapeCity.Win.MultiRow.ButtonCell buttonCell2;
    private GrapeCity.Win.MultiRow.ButtonCell buttonCell3;
    private GrapeCity.Win.MultiRow.RadioGroupCell radioGroupCell2;
    private GrapeCity.Win.MultiRow.LabelCell labelCell1;
    private GrapeCity.Win.MultiRow.LabelCell labelCell2;

    public FilterRowTemplate()
    {
        // The cell fields stay null until this call creates and places them.
        InitializeComponent();
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /* 
     * 注意: 
     *  コンポーネント デザイナで以下のプロシージャを使用できます。
     *  コード エディタで修正しないでください。
     */

    private void InitializeComponent()
    {
        GrapeCity.Win.MultiRow.CellStyle cellStyle = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.Border border = new GrapeCity.Win.MultiRow.Border();
        radioGroupCell1 = new GrapeCity.Win.MultiRow.RadioGroupCell();
        checkBoxCell1 = new GrapeCity.Win.MultiRow.CheckBoxCell();
        buttonCell1 = new GrapeCity.Win.MultiRow.ButtonCell();
        buttonCell2 = new GrapeCity.Win.MultiRow.ButtonCell();
        buttonCell3 = new GrapeCity.Win.MultiRow.ButtonCell();
        radioGroupCell2 = new GrapeCity.Win.MultiRow.RadioGroupCell();
        labelCell1 = new GrapeCity.Win.MultiRow.LabelCell();
        labelCell2 = new GrapeCity.Win.MultiRow.LabelCell();
        // 
        // 行
        // 
        this.Row.BackColor = System.Drawing.SystemColors.Control;
        this.Row.Cells.Add(this.radioGroupCell1);
        this.Row.Cells.Add(this.checkBoxCell1);
        this.Row.Cells.Add(this.buttonCell1);
        this.Row.Cells.Add(this.buttonCell2);
        this.Row.Cells.Add(this.buttonCell3);
        this.Row.Cells.Add(this.radioGroupCell2);
        this.Row.Cells.Add(this.labelCell1);
        this.Row.Cells.Add(this.labelCell2);
        cellStyle.Border = border;
        this.Row.DefaultCellStyle = cellStyle;
        this.Row.Height = 50;
        // 
        // セル radioGroupCell1
        // 
        radioGroupCell1.ColumnCount = 3;
        radioGroupCell1.Items.Add(StringResourceLoader.LookupString(-622443720));
        radioGroupCell1.Items.Add(StringResourceLoader.LookupString(-622443763));
        radioGroupCell1.Items.Add(StringResourceLoader.LookupString(-622443680));
        radioGroupCell1.Location = new System.Drawing.Point(0, 15);
        radioGroupCell1.Name = StringResourceLoader.LookupString(-622443436);
        radioGroupCell1.Size = new System.Drawing.Size(295, 21);
        radioGroupCell1.TabIndex = 0;
        // 
        // セル checkBoxCell1
        // 
        checkBoxCell1.Location = new System.Drawing.Point(308, 15);
        checkBoxCell1.Name = StringResourceLoader.LookupString(-622443289);
        checkBoxCell1.TabIndex = 1;
        checkBoxCell1.Text = StringResourceLoader.LookupString(-622450352);
        // 
        // セル buttonCell1
        // 
        buttonCell1.Location = new System.Drawing.Point(388, 15);
        buttonCell1.Name = StringResourceLoader.LookupString(-622443266);
        buttonCell1.TabIndex = 2;
        buttonCell1.Value = StringResourceLoader.LookupString(-622443655);
        // 
        // セル buttonCell2
        // 
        buttonCell2.Location = new System.Drawing.Point(558, 15);
        buttonCell2.Name = StringResourceLoader.LookupString(-622443345);
        buttonCell2.Size = new System.Drawing.Size(99, 21);
        buttonCell2.TabIndex = 3;
        buttonCell2.Value = StringResourceLoader.LookupString(-622443704);
        // 
        // セル buttonCell3
        // 
        buttonCell3.Location = new System.Drawing.Point(478, 15);
        buttonCell3.Name = StringResourceLoader.LookupString(-622443190);
        buttonCell3.TabIndex = 4;
        buttonCell3.Value = StringResourceLoader.LookupString(-622443017);
        // 
        // セル radioGroupCell2
        // 
        radioGroupCell2.ColumnCount = 2;
        radioGroupCell2.Items.Add(StringResourceLoader.LookupString(-622458254));
        radioGroupCell2.Items.Add(StringResourceLoader.LookupString(-622458294));
        radioGroupCell2.Location = new System.Drawing.Point(667, 15);
        radioGroupCell2.Name = StringResourceLoader.LookupString(-622443380);
        radioGroupCell2.Size = new System.Drawing.Size(97, 21);
        radioGroupCell2.TabIndex = 5;
        // 
        // セル labelCell1
        // 
        labelCell1.Location = new System.Drawing.Point(657, 15);
        labelCell1.Name = StringResourceLoader.LookupString(-622443683);
        labelCell1.Size = new System.Drawing.Size(10, 21);
        labelCell1.TabIndex = 6;
        // 
        // セル labelCell2
        // 
        labelCell2.Location = new System.Drawing.Point(759, 15);
        labelCell2.Name = StringResourceLoader.LookupString(-622445927);
        labelCell2.Size = new System.Drawing.Size(5, 21);
        labelCell2.TabIndex = 7;
        // 
        // テンプレート
        // 
        this.Width = 764;
    }
}
