#pragma warning disable 1591

[System.ComponentModel.ToolboxItem(true)]
internal sealed class FilterRowTemplate2 : GrapeCity.Win.MultiRow.Template
{
    private System.ComponentModel.IContainer components;
    private GrapeCity.Win.MultiRow.ButtonCell editButtonCell;
    private GrapeCity.Win.MultiRow.ButtonCell executeButtonCell;
    private GrapeCity.Win.MultiRow.LabelCell labelCell1;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell1;
    private GrapeCity.Win.MultiRow.LabelCell labelCell2;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell2;
    private GrapeCity.Win.MultiRow.LabelCell labelCell3;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell3;
    private GrapeCity.Win.MultiRow.LabelCell labelCell4;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell4;
    private GrapeCity.Win.MultiRow.LabelCell labelCell5;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell5;
    private GrapeCity.Win.MultiRow.LabelCell labelCell6;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell6;
    private GrapeCity.Win.MultiRow.LabelCell labelCell7;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell7;
    private GrapeCity.Win.MultiRow.LabelCell labelCell8;
    private GrapeCity.Win.MultiRow.ComboBoxCell comboBoxCell8;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        GrapeCity.Win.MultiRow.CellStyle cellStyle1 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.Border border1 = new GrapeCity.Win.MultiRow.Border();
        GrapeCity.Win.MultiRow.CellStyle cellStyle2 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.CellStyle cellStyle3 = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.CellStyle cellStyle4 = new GrapeCity.Win.MultiRow.CellStyle();
        this.editButtonCell = new GrapeCity.Win.MultiRow.ButtonCell();
        this.executeButtonCell = new GrapeCity.Win.MultiRow.ButtonCell();
        this.labelCell1 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell1 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell2 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell2 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell3 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell3 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell4 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell4 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell5 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell5 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell6 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell6 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell7 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell7 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        this.labelCell8 = new GrapeCity.Win.MultiRow.LabelCell();
        this.comboBoxCell8 = new GrapeCity.Win.MultiRow.ComboBoxCell();
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).BackColor = System.Drawing.SystemColors.Control;
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.editButtonCell);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.executeButtonCell);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell1);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell2);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell2);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell3);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell3);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell4);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell4);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell5);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell5);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell6);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell6);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell7);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell7);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.labelCell8);
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).Cells.Add(this.comboBoxCell8);
        cellStyle1.Border = border1;
        ((GrapeCity.Win.MultiRow.Section)(this.Row)).DefaultCellStyle = cellStyle1;
        this.Row.Height = 480;
        this.editButtonCell.Location = new System.Drawing.Point(124, 12);
        this.editButtonCell.Name = ".edit";
        this.editButtonCell.Size = new System.Drawing.Size(75, 23);
        this.editButtonCell.TabIndex = 0;
        this.editButtonCell.Value = "編集";
        this.executeButtonCell.Location = new System.Drawing.Point(205, 12);
        this.executeButtonCell.Name = ".excute";
        this.executeButtonCell.Size = new System.Drawing.Size(75, 23);
        this.executeButtonCell.TabIndex = 1;
        this.executeButtonCell.Value = "実行";
        this.labelCell1.Location = new System.Drawing.Point(22, 64);
        this.labelCell1.Name = ".x label";
        this.labelCell1.Size = new System.Drawing.Size(51, 12);
        cellStyle2.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleRight;
        this.labelCell1.Style = cellStyle2;
        this.labelCell1.TabIndex = 2;
        this.labelCell1.Value = "種類";
        this.comboBoxCell1.Location = new System.Drawing.Point(79, 56);
        this.comboBoxCell1.MaxDropDownItems = 30;
        this.comboBoxCell1.Name = ".x input";
        this.comboBoxCell1.Size = new System.Drawing.Size(132, 20);
        cellStyle3.SelectionBackColor = System.Drawing.Color.White;
        cellStyle3.SelectionForeColor = System.Drawing.Color.Black;
        this.comboBoxCell1.Style = cellStyle3;
        this.comboBoxCell1.TabIndex = 3;
        this.labelCell2.Location = new System.Drawing.Point(22, 98);
        this.labelCell2.Name = ".x label";
        this.labelCell2.Size = new System.Drawing.Size(51, 12);
        cellStyle4.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleRight;
        this.labelCell2.Style = cellStyle4;
        this.labelCell2.TabIndex = 4;
        this.labelCell2.Value = "種類";
        this.comboBoxCell2.Location = new System.Drawing.Point(79, 90);
        this.comboBoxCell2.MaxDropDownItems = 30;
        this.comboBoxCell2.Name = ".x input";
        this.comboBoxCell2.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell2.TabIndex = 5;
        this.labelCell3.Location = new System.Drawing.Point(44, 135);
        this.labelCell3.Name = ".x label";
        this.labelCell3.Size = new System.Drawing.Size(29, 12);
        this.labelCell3.TabIndex = 6;
        this.labelCell3.Value = "種類";
        this.comboBoxCell3.Location = new System.Drawing.Point(79, 127);
        this.comboBoxCell3.MaxDropDownItems = 30;
        this.comboBoxCell3.Name = ".x input";
        this.comboBoxCell3.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell3.TabIndex = 7;
        this.labelCell4.Location = new System.Drawing.Point(44, 174);
        this.labelCell4.Name = ".x label";
        this.labelCell4.Size = new System.Drawing.Size(29, 12);
        this.labelCell4.TabIndex = 8;
        this.labelCell4.Value = "種類";
        this.comboBoxCell4.Location = new System.Drawing.Point(79, 166);
        this.comboBoxCell4.MaxDropDownItems = 30;
        this.comboBoxCell4.Name = ".x input";
        this.comboBoxCell4.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell4.TabIndex = 9;
        this.labelCell5.Location = new System.Drawing.Point(44, 209);
        this.labelCell5.Name = ".x label";
        this.labelCell5.Size = new System.Drawing.Size(29, 12);
        this.labelCell5.TabIndex = 10;
        this.labelCell5.Value = "種類";
        this.comboBoxCell5.Location = new System.Drawing.Point(79, 201);
        this.comboBoxCell5.MaxDropDownItems = 30;
        this.comboBoxCell5.Name = ".x input";
        this.comboBoxCell5.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell5.TabIndex = 11;
        this.labelCell6.Location = new System.Drawing.Point(44, 249);
        this.labelCell6.Name = ".x label";
        this.labelCell6.Size = new System.Drawing.Size(29, 12);
        this.labelCell6.TabIndex = 12;
        this.labelCell6.Value = "種類";
        this.comboBoxCell6.Location = new System.Drawing.Point(79, 241);
        this.comboBoxCell6.MaxDropDownItems = 30;
        this.comboBoxCell6.Name = ".x input";
        this.comboBoxCell6.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell6.TabIndex = 13;
        this.labelCell7.Location = new System.Drawing.Point(44, 286);
        this.labelCell7.Name = ".x label";
        this.labelCell7.Size = new System.Drawing.Size(29, 12);
        this.labelCell7.TabIndex = 14;
        this.labelCell7.Value = "種類";
        this.comboBoxCell7.Location = new System.Drawing.Point(79, 278);
        this.comboBoxCell7.MaxDropDownItems = 30;
        this.comboBoxCell7.Name = ".x input";
        this.comboBoxCell7.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell7.TabIndex = 15;
        this.labelCell8.Location = new System.Drawing.Point(44, 328);
        this.labelCell8.Name = ".x label";
        this.labelCell8.Size = new System.Drawing.Size(29, 12);
        this.labelCell8.TabIndex = 16;
        this.labelCell8.Value = "種類";
        this.comboBoxCell8.Location = new System.Drawing.Point(79, 320);
        this.comboBoxCell8.MaxDropDownItems = 30;
        this.comboBoxCell8.Name = ".x input";
        this.comboBoxCell8.Size = new System.Drawing.Size(132, 20);
        this.comboBoxCell8.TabIndex = 17;
        this.Width = 302;
    }
}

#pragma warning restore 1591
