/*
 * Builds a MultiRow grid template with a row header and a run of fixed-width read-only text
 * columns. Each column sits under a matching column header cell and can have a footer caption and
 * value pair. The sized constructor lays out cells from left to right and moves one shared x
 * offset along, so row, header and footer cells line up. The parameterless constructor loads a
 * fixed layout instead. DetailSortComparer orders DetailRow values by a list of sort keys and
 * places rows that have a unit ahead of rows that do not.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GrapeCity.Win.MultiRow;

[ToolboxItem(true)]
internal sealed class MultiRowHeaderTemplate : GrapeCity.Win.MultiRow.Template
{
    private System.ComponentModel.IContainer components;
    private GrapeCity.Win.MultiRow.ColumnHeaderSection columnHeaderSection;
    private GrapeCity.Win.MultiRow.RowHeaderCell rowHeaderCell;
    private GrapeCity.Win.MultiRow.CornerHeaderCell cornerHeaderCell;
    /// <summary>
    /// Set only by InitializeComponent. The sized constructor builds its spin, header and footer
    /// cells as locals, so this field, columnHeaderCell and footerTextBoxCell stay null.
    /// </summary>
    private GrapeCity.Win.MultiRow.NumericUpDownCell numericUpDownCell;
    private GrapeCity.Win.MultiRow.ColumnHeaderCell columnHeaderCell;
    private GrapeCity.Win.MultiRow.ColumnFooterSection columnFooterSection;
    private GrapeCity.Win.MultiRow.TextBoxCell footerTextBoxCell;

    public MultiRowHeaderTemplate()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Builds columnCount - 1 data columns, because the loop starts at 1 and the 50-pixel row
    /// header takes the first slot. A negative footerColumn means no footer. Example: columnCount 4
    /// and footerColumn 3 give columns at x 50, 130 and 210, a caption under column 2 at x 130, a
    /// value cell under column 3 at x 210, and a Width of 290.
    /// </summary>
    public MultiRowHeaderTemplate(int columnCount, int footerColumn = -1)
    {
        this.columnHeaderSection = new GrapeCity.Win.MultiRow.ColumnHeaderSection();
        this.cornerHeaderCell = new GrapeCity.Win.MultiRow.CornerHeaderCell();
        this.rowHeaderCell = new GrapeCity.Win.MultiRow.RowHeaderCell();
        // Stays null for a negative footerColumn. The loop reads it only when column equals
        // footerColumn or footerColumn - 1, and neither can happen because column starts at 1.
        this.columnFooterSection = null;
        if (footerColumn >= 0)
        {
            this.columnFooterSection = new GrapeCity.Win.MultiRow.ColumnFooterSection();
        }

        GrapeCity.Win.MultiRow.CellStyle centerStyle = new GrapeCity.Win.MultiRow.CellStyle();
        centerStyle.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleCenter;
        base.Row.Cells.Add(this.rowHeaderCell);
        base.Row.Height = 21;
        // This x offset is shared by the header, row and footer cells, so all cells of a column
        // sit at the same horizontal position. It starts just past the 50-pixel corner and row
        // header cells.
        int left = 50;
        this.columnHeaderSection.Cells.Add(this.cornerHeaderCell);
        this.columnHeaderSection.Height = 21;
        this.columnHeaderSection.Name = StringResourceLoader.LookupString(-622415429);
        if (this.columnFooterSection != null)
        {
            this.columnFooterSection.Height = 21;
            this.columnFooterSection.Name = StringResourceLoader.LookupString(-622415468);
        }

        this.cornerHeaderCell.Location = new System.Drawing.Point(0, 0);
        this.cornerHeaderCell.Name = StringResourceLoader.LookupString(-622415375);
        this.cornerHeaderCell.Size = new System.Drawing.Size(left, 21);
        this.cornerHeaderCell.TabIndex = 0;
        this.rowHeaderCell.Location = new System.Drawing.Point(0, 0);
        this.rowHeaderCell.Name = StringResourceLoader.LookupString(-622415415);
        this.rowHeaderCell.SelectionMode = GrapeCity.Win.MultiRow.MultiRowSelectionMode.None;
        this.rowHeaderCell.ShowIndicator = false;
        this.rowHeaderCell.Size = new System.Drawing.Size(left, 21);
        this.rowHeaderCell.Style = centerStyle;
        this.rowHeaderCell.TabIndex = 0;
        GrapeCity.Win.MultiRow.CellStyle rightStyle = new GrapeCity.Win.MultiRow.CellStyle();
        rightStyle.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleRight;
        int column;
        // Each pass places one 80-pixel column and then moves left on by 80.
        for (column = 1; column < columnCount; column++)
        {
            // Users can resize the header cell horizontally, while the row's text cell under it
            // has ResizeMode None and cannot be selected.
            GrapeCity.Win.MultiRow.ColumnHeaderCell headerCell = new GrapeCity.Win.MultiRow.ColumnHeaderCell();
            this.columnHeaderSection.Cells.Add(headerCell);
            headerCell.Location = new System.Drawing.Point(left, 0);
            // Each name is a resource string followed by the column number, which keeps cell names
            // distinct within a section.
            headerCell.Name = StringResourceLoader.LookupString(-622415396) + column.ToString();
            headerCell.ReadOnly = false;
            headerCell.ResizeMode = GrapeCity.Win.MultiRow.ResizeMode.Horizontal;
            headerCell.SelectionMode = GrapeCity.Win.MultiRow.MultiRowSelectionMode.None;
            headerCell.Size = new System.Drawing.Size(80, 21);
            headerCell.Style = centerStyle;
            headerCell.TabIndex = column;
            GrapeCity.Win.MultiRow.TextBoxCell textCell = new GrapeCity.Win.MultiRow.TextBoxCell();
            base.Row.Cells.Add(textCell);
            textCell.Location = new System.Drawing.Point(left, 0);
            textCell.Name = StringResourceLoader.LookupString(-622415819) + column.ToString();
            textCell.ReadOnly = true;
            textCell.ResizeMode = GrapeCity.Win.MultiRow.ResizeMode.None;
            textCell.Selectable = false;
            textCell.Size = new System.Drawing.Size(80, 21);
            textCell.TabIndex = column;
            // The caption cell goes one column before the value cell, and its text comes from a
            // resource string.
            if (column == footerColumn - 1)
            {
                textCell = new GrapeCity.Win.MultiRow.TextBoxCell();
                this.columnFooterSection.Cells.Add(textCell);
                textCell.Location = new System.Drawing.Point(left, 0);
                textCell.Name = StringResourceLoader.LookupString(-622415865);
                textCell.ReadOnly = true;
                textCell.ResizeMode = GrapeCity.Win.MultiRow.ResizeMode.None;
                textCell.Selectable = false;
                textCell.Size = new System.Drawing.Size(80, 21);
                textCell.Style = centerStyle;
                textCell.TabIndex = 0;
                textCell.Value = StringResourceLoader.LookupString(-622415841);
            }

            // No Value is set on this cell here. It uses the same right alignment as the spin
            // cell.
            if (column == footerColumn)
            {
                textCell = new GrapeCity.Win.MultiRow.TextBoxCell();
                this.columnFooterSection.Cells.Add(textCell);
                textCell.Location = new System.Drawing.Point(left, 0);
                textCell.Name = StringResourceLoader.LookupString(-622415768);
                textCell.ReadOnly = true;
                textCell.ResizeMode = GrapeCity.Win.MultiRow.ResizeMode.None;
                textCell.Selectable = false;
                textCell.Size = new System.Drawing.Size(80, 21);
                textCell.Style = rightStyle;
                textCell.TabIndex = 1;
            }

            left = left + 80;
        }

        // The hidden numeric cell goes right after the last data column. Width is later set to
        // left, which is this cell's own x position, so the template width covers only the row
        // header and data columns.
        GrapeCity.Win.MultiRow.NumericUpDownCell spinCell =
            new GrapeCity.Win.MultiRow.NumericUpDownCell();
        base.Row.Cells.Add(spinCell);
        spinCell.Location = new System.Drawing.Point(left, 0);
        spinCell.Name = StringResourceLoader.LookupString(-622415808);
        spinCell.ShowSpinButton = GrapeCity.Win.MultiRow.CellButtonVisibility.ShowForCurrentCell;
        spinCell.Style = rightStyle;
        // The data cells use TabIndex 1 to columnCount - 1, so columnCount + 1 puts this cell
        // after all of them.
        spinCell.TabIndex = columnCount + 1;
        spinCell.Visible = false;
        // Sections are attached once their cells are filled in, and the footer only when it was
        // created.
        base.ColumnHeaders.Add(this.columnHeaderSection);
        if (this.columnFooterSection != null)
        {
            base.ColumnFooters.Add(this.columnFooterSection);
        }

        base.Width = left;
    }

    /// <summary>
    /// Disposes the designer container if one exists, then lets the base template clean up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Fixed layout for the parameterless constructor, and the only place the cell fields are set.
    /// It has 52-wide corner and row header cells and one header cell at x 86 with programmatic
    /// sorting and an ascending glyph. It also has a hidden, non-selectable spin cell at x 70 and a
    /// footer with one text cell at x 228, all in a template 620 wide. The header section is 20
    /// high and the row is 21.
    /// </summary>
    private void InitializeComponent()
    {
        GrapeCity.Win.MultiRow.CellStyle headerStyle = new GrapeCity.Win.MultiRow.CellStyle();
        GrapeCity.Win.MultiRow.CellStyle spinStyle = new GrapeCity.Win.MultiRow.CellStyle();
        this.columnHeaderSection = new GrapeCity.Win.MultiRow.ColumnHeaderSection();
        this.cornerHeaderCell = new GrapeCity.Win.MultiRow.CornerHeaderCell();
        this.columnHeaderCell = new GrapeCity.Win.MultiRow.ColumnHeaderCell();
        this.rowHeaderCell = new GrapeCity.Win.MultiRow.RowHeaderCell();
        this.numericUpDownCell = new GrapeCity.Win.MultiRow.NumericUpDownCell();
        this.columnFooterSection = new GrapeCity.Win.MultiRow.ColumnFooterSection();
        this.footerTextBoxCell = new GrapeCity.Win.MultiRow.TextBoxCell();
        base.Row.Cells.Add(this.rowHeaderCell);
        base.Row.Cells.Add(this.numericUpDownCell);
        base.Row.Height = 21;
        this.columnHeaderSection.Cells.Add(this.cornerHeaderCell);
        this.columnHeaderSection.Cells.Add(this.columnHeaderCell);
        this.columnHeaderSection.Height = 20;
        this.columnHeaderSection.Name = StringResourceLoader.LookupString(-622415429);
        this.cornerHeaderCell.Location = new System.Drawing.Point(0, 0);
        this.cornerHeaderCell.Name = StringResourceLoader.LookupString(-622415375);
        this.cornerHeaderCell.Size = new System.Drawing.Size(52, 20);
        this.cornerHeaderCell.TabIndex = 0;
        this.columnHeaderCell.Location = new System.Drawing.Point(86, 0);
        this.columnHeaderCell.Name = StringResourceLoader.LookupString(-622415781);
        this.columnHeaderCell.SelectionMode = GrapeCity.Win.MultiRow.MultiRowSelectionMode.None;
        this.columnHeaderCell.Size = new System.Drawing.Size(83, 20);
        this.columnHeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
        this.columnHeaderCell.SortMode = GrapeCity.Win.MultiRow.SortMode.Programmatic;
        headerStyle.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleCenter;
        this.columnHeaderCell.Style = headerStyle;
        this.columnHeaderCell.TabIndex = 1;
        this.columnHeaderCell.Value = StringResourceLoader.LookupString(-622451242);
        this.rowHeaderCell.Location = new System.Drawing.Point(0, 0);
        this.rowHeaderCell.Name = StringResourceLoader.LookupString(-622415415);
        this.rowHeaderCell.SelectionMode = GrapeCity.Win.MultiRow.MultiRowSelectionMode.None;
        this.rowHeaderCell.ShowIndicator = false;
        this.rowHeaderCell.Size = new System.Drawing.Size(52, 21);
        this.rowHeaderCell.TabIndex = 0;
        this.numericUpDownCell.Location = new System.Drawing.Point(70, 0);
        this.numericUpDownCell.Name = StringResourceLoader.LookupString(-622415808);
        this.numericUpDownCell.Selectable = false;
        this.numericUpDownCell.ShowSpinButton = GrapeCity.Win.MultiRow.CellButtonVisibility.ShowForCurrentCell;
        spinStyle.BackColor = System.Drawing.SystemColors.Window;
        spinStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        spinStyle.TextAlign = GrapeCity.Win.MultiRow.MultiRowContentAlignment.MiddleRight;
        this.numericUpDownCell.Style = spinStyle;
        this.numericUpDownCell.TabIndex = 1;
        GrapeCity.Win.MultiRow.NumericUpDownCell spinCell = this.numericUpDownCell;
        int[] bits = new int[4] {123, 0, 0, 0};
        spinCell.Value = new decimal(bits);
        this.numericUpDownCell.Visible = false;
        this.columnFooterSection.Cells.Add(this.footerTextBoxCell);
        this.columnFooterSection.Height = 21;
        this.columnFooterSection.Name = StringResourceLoader.LookupString(-622415468);
        this.footerTextBoxCell.Location = new System.Drawing.Point(228, 0);
        this.footerTextBoxCell.Name = StringResourceLoader.LookupString(-622415693);
        this.footerTextBoxCell.TabIndex = 0;
        GrapeCity.Win.MultiRow.ColumnFooterSectionCollection footers = base.ColumnFooters;
        GrapeCity.Win.MultiRow.ColumnFooterSection[] footerSections = new GrapeCity.Win.MultiRow.ColumnFooterSection[1]
            {this.columnFooterSection};
        footers.AddRange(footerSections);
        GrapeCity.Win.MultiRow.ColumnHeaderSectionCollection headers = base.ColumnHeaders;
        GrapeCity.Win.MultiRow.ColumnHeaderSection[] headerSections = new GrapeCity.Win.MultiRow.ColumnHeaderSection[1]
            {this.columnHeaderSection};
        headers.AddRange(headerSections);
        base.Width = 620;
    }
}

/// <summary>
/// Orders DetailRow values by a list of sort keys, checked in list order, with the first non-zero
/// result winning. eLayerName compares name, and the other keys compare the unit's caption or one
/// level of its path.
/// </summary>
internal sealed class DetailSortComparer : System.Collections.Generic.IComparer<DetailRow>
{
    /// <summary>
    /// The list reference is stored as given, so any change the caller makes to it changes later
    /// comparisons.
    /// </summary>
    private System.Collections.Generic.List<SheetSettings.ItemSet.EKoumoku> sortItems;

    public DetailSortComparer(System.Collections.Generic.List<SheetSettings.ItemSet.EKoumoku> items)
    {
        this.sortItems = items;
    }

    /// <summary>
    /// Decides the order from whether unit is null, placing rows with a unit first. It returns
    /// false only when both rows have a unit, leaving result at 0 for the caller to replace with a
    /// value comparison.
    /// </summary>
    public static bool TryCompareNullValues(DetailRow x, DetailRow y, out int result)
    {
        if (x.unit != null)
        {
            if (y.unit == null)
            {
                result = -1;
                return true;
            }

            result = 0;
            return false;
        }

        result = y.unit != null ? 1 : 0;
        return true;
    }

    /// <summary>
    /// Example: with keys [e工事項目, e区分2], path index 1 decides when both captions match. When both
    /// units are null, every unit key ties at 0, and only an eLayerName key can separate the rows.
    /// </summary>
    public int Compare(DetailRow x, DetailRow y)
    {
        foreach (SheetSettings.ItemSet.EKoumoku item in this.sortItems)
        {
            int result;
            switch (item)
            {
                case SheetSettings.ItemSet.EKoumoku.eLayerName:
                    // The comparison uses the current culture, and a null name sorts before any
                    // non-null name.
                    result = string.Compare(x.name, y.name);
                    break;
                case SheetSettings.ItemSet.EKoumoku.e工事項目:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetCaption().CompareTo(y.unit.GetCaption());
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分1:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        // Level N reads GetPath()[N - 1].
                        result = x.unit.GetPath()[0].CompareTo(y.unit.GetPath()[0]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分2:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[1].CompareTo(y.unit.GetPath()[1]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分3:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[2].CompareTo(y.unit.GetPath()[2]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分4:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[3].CompareTo(y.unit.GetPath()[3]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分5:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[4].CompareTo(y.unit.GetPath()[4]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分6:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[5].CompareTo(y.unit.GetPath()[5]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分7:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[6].CompareTo(y.unit.GetPath()[6]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分8:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[7].CompareTo(y.unit.GetPath()[7]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分9:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[8].CompareTo(y.unit.GetPath()[8]);
                    }
                    break;
                case SheetSettings.ItemSet.EKoumoku.e区分10:
                    if (!TryCompareNullValues(x, y, out result))
                    {
                        result = x.unit.GetPath()[9].CompareTo(y.unit.GetPath()[9]);
                    }
                    break;
                default:
                    // Keys this comparer does not handle are skipped without touching the result
                    // test.
                    continue;
            }

            // A tie passes to the next key, and when all keys tie the loop ends and the rows count
            // as equal.
            if (result == 0)
            {
                continue;
            }

            return result;
        }

        return 0;
    }
}
