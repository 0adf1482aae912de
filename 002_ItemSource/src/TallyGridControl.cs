/*
 * Shows one summary table of detail rows in a MultiRow grid, sorts it when the user clicks column
 * headers, writes column widths and zoom back to the table layout, and renders the rows for
 * output. The constructor picks the rows (details as given, one total per group, or totals split
 * into chunks of history amounts), gives each selected item a column index, sizes and captions the
 * header, sorts the rows and fills the grid. Later methods all rely on these column indexes, where
 * -1 marks an absent column and column 0 holds the running row number. The rows list, the grid's
 * rows and each DetailRow.index stay in step: a header sort reorders the list first, then the grid
 * follows through the order column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;
using SortOrder = System.Windows.Forms.SortOrder;

internal sealed partial class TallyGridControl : UserControl, IControlWindow
{
  /// <summary>
  /// Rows in display order; after every sort each row's index equals its position here and in the
  /// grid, and each grid row's Tag points at its DetailRow.
  /// </summary>
  private List<DetailRow> rows;
  private int decimals;
  private SheetSettings settings;
  private SheetSettings.SummaryTable table;
  private string[] categoryNames;
  private readonly int numberColumn;
  /// <summary>
  /// Each of these is -1 when its item is not in the selected list, otherwise the grid column index
  /// the constructor gave it.
  /// </summary>
  private readonly int layerColumn;
  private readonly int codeColumn;
  private readonly int itemColumn;
  /// <summary>
  /// Number of category names given; category loops stop here, so only the first categoryCount
  /// slots are captioned, sized and sortable.
  /// </summary>
  private readonly int categoryCount;
  private readonly int seqColumn;
  private readonly int amountColumn;
  /// <summary>
  /// First of ScalePercent columns that each hold one history amount; set only for the e拾い集計表 type.
  /// </summary>
  private readonly int tallyColumn;
  /// <summary>
  /// Always the last column; OnCellClick writes each row's new list position into it so grid.Sort
  /// can make the grid follow the list.
  /// </summary>
  private readonly int orderColumn;
  /// <summary>
  /// First of the item and category columns in list order; rows without a unit show a fixed label
  /// there.
  /// </summary>
  private readonly int firstLabelColumn;
  private IContainer components;
  private MultiRowGrid grid;
  /// <summary>
  /// One slot per e区分1 to e区分10 case, holding that category's column or -1.
  /// </summary>
  private readonly int[] categoryColumns = new int[10];

  /// <summary>
  /// Used alone, this leaves settings and table null, which RefreshView checks before touching the
  /// layout.
  /// </summary>
  public TallyGridControl()
  {
    this.InitializeComponent();
    this.Dock = DockStyle.Fill;
  }

  public TallyGridControl(SheetSettings.SummaryTable table, SheetSettings settings, string[] categoryNames, List<DetailRow> details, int decimals)
    : this()
  {
    // The table is reached through holder so that bwa can read its table type when the rows are
    // sorted later in this constructor.
    LayoutHolder holder = new LayoutHolder();
    holder.Layout = table;
    SortContext sortContext = new SortContext();
    sortContext.Context = holder;
    this.settings = settings;
    this.table = holder.Layout;
    this.categoryNames = categoryNames;
    this.categoryCount = this.categoryNames.Length;
    // list holds the selected items and drives grouping and column numbering; Entries holds the
    // excluded items and drives the initial sort. Both go through dsr before either is used.
    List<SheetSettings.ItemSet.EKoumoku> list = new List<SheetSettings.ItemSet.EKoumoku>(this.table.ItemSet.SelectedItems);
    sortContext.Entries = new List<SheetSettings.ItemSet.EKoumoku>(this.table.ItemSet.ExcludedItems);
    SheetSettings.ItemSet.dsr(list, sortContext.Entries, false, this.table.TableType, this.categoryCount);
    // e拾い表 shows each detail row unchanged, e拾い集計表 shows group totals split by ScalePercent, and
    // any other type shows one total per group.
    if (this.table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表)
      this.rows = new List<DetailRow>(details);
    else if (this.table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表)
    {
      this.rows = new List<DetailRow>();
      foreach (DetailRow total in this.BuildTally(details, list))
      {
        // A total with at most ScalePercent history amounts fits on a single row, which gets order
        // 1.
        if (total.amountHistory.Count <= this.settings.ScalePercent)
        {
          total.order = 1;
          this.rows.Add(total);
        }
        else
        {
          // Longer histories are cut into chunks of ScalePercent. Example: 7 amounts with
          // ScalePercent 3 give (7-1)/3 = 2, so parts 0 to 2 hold amounts 0-2, 3-5 and 6, with
          // order 1, 2 and 3.
          for (int index1 = 0; index1 <= (total.amountHistory.Count - 1) / this.settings.ScalePercent; ++index1)
          {
            DetailRow part = new DetailRow(total);
            // Every part keeps the whole group amount; only the part with order 1 displays it, on
            // screen and in PaintContent.
            part.amount = total.amount;
            part.order = index1 + 1;
            part.amountHistory = new List<Decimal>(this.settings.ScalePercent);
            for (int index2 = 0; index2 < this.settings.ScalePercent; ++index2)
            {
              // index3 is the position in the full history; the last part stops early once the
              // history runs out.
              int index3 = index1 * this.settings.ScalePercent + index2;
              if (total.amountHistory.Count > index3)
                part.amountHistory.Add(total.amountHistory[index3]);
              else
                break;
            }
            this.rows.Add(part);
          }
        }
      }
    }
    else
      this.rows = new List<DetailRow>(this.BuildTally(details, list));
    // All optional columns start at -1 and only the items found in list below get a real index.
    this.decimals = decimals;
    this.numberColumn = 0;
    this.layerColumn = -1;
    this.codeColumn = -1;
    this.itemColumn = -1;
    for (int index = 0; index < this.categoryColumns.Length; ++index)
      this.categoryColumns[index] = -1;
    this.seqColumn = -1;
    this.amountColumn = -1;
    this.firstLabelColumn = -1;
    this.tallyColumn = -1;
    // Column 0 is the row number, so selected items are numbered from 1 in list order; items
    // without a case take no column. Example: list [e識別番号, e工事項目, e数量] gives code 1, item 2,
    // amount 3 and firstLabelColumn 2.
    int num = 1;
    foreach (SheetSettings.ItemSet.EKoumoku koumoku in list)
    {
      switch (koumoku)
      {
        case SheetSettings.ItemSet.EKoumoku.eLayerName:
          this.layerColumn = num++;
          break;
        case SheetSettings.ItemSet.EKoumoku.e識別番号:
          this.codeColumn = num++;
          break;
        case SheetSettings.ItemSet.EKoumoku.e工事項目:
          this.itemColumn = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.itemColumn;
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分1:
          this.categoryColumns[0] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[0];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分2:
          this.categoryColumns[1] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[1];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分3:
          this.categoryColumns[2] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[2];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分4:
          this.categoryColumns[3] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[3];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分5:
          this.categoryColumns[4] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[4];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分6:
          this.categoryColumns[5] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[5];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分7:
          this.categoryColumns[6] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[6];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分8:
          this.categoryColumns[7] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[7];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分9:
          this.categoryColumns[8] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[8];
          break;
        case SheetSettings.ItemSet.EKoumoku.e区分10:
          this.categoryColumns[9] = num++;
          if (this.firstLabelColumn < 0)
            this.firstLabelColumn = this.categoryColumns[9];
          break;
        case SheetSettings.ItemSet.EKoumoku.eSeq寸法:
          this.seqColumn = num++;
          break;
        case SheetSettings.ItemSet.EKoumoku.e数量:
          this.amountColumn = num++;
          break;
      }
    }
    // Tally columns follow every item column: continuing the example with ScalePercent 5,
    // tallyColumn is 4, covering 4 to 8, and orderColumn becomes 9.
    if (this.table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表)
    {
      this.tallyColumn = num;
      num += this.settings.ScalePercent;
    }
    this.orderColumn = num++;
    MultiRowHeaderTemplate template = new MultiRowHeaderTemplate(this.orderColumn, -1);
    // Code, seq, amount and every tally column are right-aligned, for the numbers they hold.
    CellStyle rightStyle = new CellStyle();
    rightStyle.TextAlign = MultiRowContentAlignment.MiddleRight;
    if (this.codeColumn >= 0)
      template.Row[this.codeColumn].Style = rightStyle;
    if (this.seqColumn >= 0)
      template.Row[this.seqColumn].Style = rightStyle;
    if (this.amountColumn >= 0)
      template.Row[this.amountColumn].Style = rightStyle;
    if (this.tallyColumn >= 0)
    {
      for (int index = this.tallyColumn; index < this.orderColumn; ++index)
        template.Row[index].Style = rightStyle;
    }
    // The template has to be in place before ColumnHeaders is read below.
    this.grid.Template = template;
    ColumnHeaderSection column = this.grid.ColumnHeaders[0];
    Cell cell = column[this.numberColumn];
    // Passing the stored width minus the current width resizes the cell to the stored width; each
    // column reads its own Layout field, the same field RefreshView writes back.
    cell.HorizontalResize(this.table.Layout.LeftMargin - cell.Width);
    if (this.layerColumn >= 0)
    {
      cell = column[this.layerColumn];
      cell.HorizontalResize(this.table.Layout.BottomMargin - cell.Width);
      cell.Value = StringResourceLoader.LookupString(-622416592);
    }
    if (this.codeColumn >= 0)
    {
      cell = column[this.codeColumn];
      cell.HorizontalResize(this.table.Layout.ColumnWidth - cell.Width);
      cell.Value = StringResourceLoader.LookupString(-622460827);
    }
    if (this.itemColumn >= 0)
    {
      cell = column[this.itemColumn];
      cell.HorizontalResize(this.table.Layout.RowHeight - cell.Width);
      cell.Value = StringResourceLoader.LookupString(-622451242);
    }
    // Each category column takes its width from Offsets at the category's slot and its caption
    // from categoryNames.
    for (int index = 0; index < this.categoryCount; ++index)
    {
      if (this.categoryColumns[index] >= 0)
      {
        cell = column[this.categoryColumns[index]];
        cell.HorizontalResize(this.table.Layout.Offsets[index] - cell.Width);
        cell.Value = (object) this.categoryNames[index];
      }
    }
    // The seq column is sized but gets no caption.
    if (this.seqColumn >= 0)
    {
      cell = column[this.seqColumn];
      cell.HorizontalResize(this.table.Layout.HeaderHeight - cell.Width);
    }
    if (this.amountColumn >= 0)
    {
      cell = column[this.amountColumn];
      cell.HorizontalResize(this.table.Layout.FooterHeight - cell.Width);
      cell.Value = StringResourceLoader.LookupString(-622459369);
    }
    // Every tally column gets the same stored width, since RefreshView keeps only the first one's.
    if (this.tallyColumn >= 0)
    {
      for (int index = 0; index < this.settings.ScalePercent; ++index)
      {
        cell = column[this.tallyColumn + index];
        cell.HorizontalResize(this.table.Layout.ColumnCount - cell.Width);
      }
    }
    // Sorting happens before values are written, so grid row i shows rows[i].
    this.rows.Sort(new Comparison<DetailRow>(sortContext.bwa));
    this.grid.RowCount = this.rows.Count;
    // decimals of 0 or less selects one resource format; otherwise the other is filled with the
    // decimal count. PaintContent builds the same string.
    string format = this.decimals <= 0 ? StringResourceLoader.LookupString(-622415529) : string.Format(StringResourceLoader.LookupString(-622415542), this.decimals);
    int rowNumber = 0;
    string[] names = this.categoryNames;
    for (int index1 = 0; index1 < this.rows.Count; ++index1)
    {
      DetailRow detail = this.rows[index1];
      // index records the list position, which the header-sort comparers use as their tie-break.
      detail.index = index1;
      Row row = this.grid.Rows[index1];
      ((Section) row).Tag = (object) detail;
      ++rowNumber;
      this.grid.SetValue(index1, this.numberColumn, rowNumber.ToString());
      if (this.layerColumn >= 0)
        this.grid.SetValue(index1, this.layerColumn, (object) detail.name);
      if (this.codeColumn >= 0)
        this.grid.SetValue(index1, this.codeColumn, (object) detail.code.ToString());
      // A row without a unit shows a fixed label in the first item or category column and leaves
      // the others empty.
      if (detail.unit == null)
      {
        if (this.firstLabelColumn >= 0)
          this.grid.SetValue(index1, this.firstLabelColumn, StringResourceLoader.LookupString(-622450135));
      }
      else
      {
        if (this.itemColumn >= 0)
          this.grid.SetValue(index1, this.itemColumn, (object) detail.unit.GetCaption().ToString());
        // Category values come from the unit's path at the same slot as the category name.
        for (int index2 = 0; index2 < names.Length; ++index2)
        {
          if (this.categoryColumns[index2] >= 0)
            this.grid.SetValue(index1, this.categoryColumns[index2], (object) detail.unit.GetPath()[index2].ToString());
        }
      }
      if (this.seqColumn >= 0)
        this.grid.SetValue(index1, this.seqColumn, (object) detail.order.ToString());
      // For split totals only the first part shows the group amount; other table types show it on
      // every row.
      if (this.table.TableType != SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表 || detail.order == 1)
      {
        if (this.amountColumn >= 0)
          this.grid.SetValue(index1, this.amountColumn, (object) detail.amount.ToString(format, (IFormatProvider) CultureInfo.InvariantCulture));
      }
      // Only the amounts present are written, so the last part of a split leaves its remaining
      // tally cells empty.
      if (this.tallyColumn >= 0)
      {
        for (int index2 = 0; index2 < detail.amountHistory.Count; ++index2)
          this.grid.SetValue(index1, this.tallyColumn + index2, (object) detail.amountHistory[index2].ToString(format, (IFormatProvider) CultureInfo.InvariantCulture));
      }
    }
    this.grid.ZoomFactor = this.table.Layout.Scale;
  }

  /// <summary>
  /// Groups details with DetailSortComparer over the selected items. When ier returns false, a copy
  /// of the detail with amount zero becomes a new total and is passed to ieu; otherwise the total
  /// ier returned is used. Each detail's amount is then added, and for e拾い集計表 also appended to the
  /// history in input order. Example: amounts 2, 3 and 5 in one group give amount 10 and history
  /// [2, 3, 5].
  /// </summary>
  private ItemList<DetailRow> BuildTally(List<DetailRow> details, List<SheetSettings.ItemSet.EKoumoku> keys)
  {
    ItemList<DetailRow> tally = new ItemList<DetailRow>(new DetailSortComparer(keys));
    foreach (DetailRow detail in details)
    {
      DetailRow total;
      if (!tally.ier(detail, out total))
      {
        total = new DetailRow(detail);
        if (this.table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表)
          total.amountHistory = new List<Decimal>();
        // The total starts at zero because every detail, the first included, is added below.
        total.amount = new Decimal(0);
        tally.ieu(total);
      }
      if (this.table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表)
        total.amountHistory.Add(detail.amount);
      total.amount = total.amount + detail.amount;
    }
    return tally;
  }

  /// <summary>
  /// Reference equality: true only for the same table instance that was passed to the constructor.
  /// </summary>
  public bool IsFor(SheetSettings.SummaryTable table)
  {
    return object.ReferenceEquals((object) table, (object) this.table);
  }

  /// <summary>
  /// Copies the current header widths and zoom back into the Layout fields the constructor read
  /// them from; fields of absent columns are left unchanged.
  /// </summary>
  public void RefreshView()
  {
    if (this.settings == null)
      return;
    ColumnHeaderSection column = this.grid.ColumnHeaders[0];
    Cell cell = column[this.numberColumn];
    this.table.Layout.LeftMargin = cell.Width;
    if (this.layerColumn >= 0)
    {
      cell = column[this.layerColumn];
      this.table.Layout.BottomMargin = cell.Width;
    }
    if (this.codeColumn >= 0)
    {
      cell = column[this.codeColumn];
      this.table.Layout.ColumnWidth = cell.Width;
    }
    if (this.itemColumn >= 0)
    {
      cell = column[this.itemColumn];
      this.table.Layout.RowHeight = cell.Width;
    }
    for (int index = 0; index < categoryNames.Length; ++index)
    {
      if (this.categoryColumns[index] >= 0)
      {
        cell = column[this.categoryColumns[index]];
        this.table.Layout.Offsets[index] = cell.Width;
      }
    }
    if (this.seqColumn >= 0)
    {
      cell = column[this.seqColumn];
      this.table.Layout.HeaderHeight = cell.Width;
    }
    if (this.amountColumn >= 0)
    {
      cell = column[this.amountColumn];
      this.table.Layout.FooterHeight = cell.Width;
    }
    // Only the first tally column's width is kept; the constructor applies it to all of them.
    if (this.tallyColumn >= 0)
    {
      cell = column[this.tallyColumn];
      this.table.Layout.ColumnCount = cell.Width;
    }
    this.table.Layout.Scale = this.grid.ZoomFactor;
  }

  /// <summary>
  /// Layer, code, item, amount and category columns can be sorted; number, seq, tally and order
  /// columns cannot.
  /// </summary>
  private bool IsSortableColumn(int cellIndex)
  {
    if (cellIndex == this.layerColumn || cellIndex == this.codeColumn || (cellIndex == this.itemColumn || cellIndex == this.amountColumn))
      return true;
    for (int index = 0; index < this.categoryCount; ++index)
    {
      if (cellIndex == this.categoryColumns[index])
        return true;
    }
    return false;
  }

  /// <summary>
  /// A header click cycles one column's sort glyph: the first click sorts ascending by that column,
  /// and later clicks reverse the current order. The grid is then made to follow the list, and row
  /// numbers are rewritten.
  /// </summary>
  private void OnCellClick(object sender, CellEventArgs e)
  {
    if (e.Scope != CellScope.ColumnHeader || !this.IsSortableColumn(e.CellIndex))
      return;
    // try/finally makes sure ResumeLayout runs, including on the early return when no cell
    // matched.
    try
    {
      ColumnSortState sortState = new ColumnSortState();
      sortState.Owner = this;
      ((Control) this.grid).SuspendLayout();
      ColumnHeaderCell selectedCell = (ColumnHeaderCell) null;
      ColumnHeaderSection column = this.grid.ColumnHeaders[0];
      // Glyphs are cleared on columns 1 up to the first tally column, or up to the order column
      // when there is none, except on the clicked cell.
      int num = this.tallyColumn < 0 ? this.orderColumn : this.tallyColumn;
      for (int index = 1; index < num; ++index)
      {
        ColumnHeaderCell headerCell = column[index] as ColumnHeaderCell;
        if (index == e.CellIndex)
          selectedCell = headerCell;
        else
          headerCell.SortGlyphDirection = SortOrder.None;
      }
      // With CompareNone, bvp and ThenByPosition fall back to index alone, so ties keep their
      // present order and a repeated click simply reverses the rows.
      sortState.Comparer = new Comparison<DetailRow>(TallyGridControl.CompareNone);
      if (selectedCell == null)
        return;
      if (selectedCell.SortGlyphDirection == SortOrder.Ascending)
      {
        selectedCell.SortGlyphDirection = SortOrder.Descending;
        this.rows.Sort(new Comparison<DetailRow>(sortState.bvp));
      }
      else if (selectedCell.SortGlyphDirection == SortOrder.Descending)
      {
        selectedCell.SortGlyphDirection = SortOrder.Ascending;
        this.rows.Sort(new Comparison<DetailRow>(sortState.bvq));
      }
      else
      {
        selectedCell.SortGlyphDirection = SortOrder.Ascending;
        if (e.CellIndex == this.layerColumn)
          this.rows.Sort(new Comparison<DetailRow>(sortState.bvr));
        else if (e.CellIndex == this.codeColumn)
          this.rows.Sort(new Comparison<DetailRow>(sortState.bvs));
        else if (e.CellIndex == this.itemColumn)
          this.rows.Sort(new Comparison<DetailRow>(sortState.bvt));
        else if (e.CellIndex == this.amountColumn)
          this.rows.Sort(new Comparison<DetailRow>(sortState.bvu));
        else
        {
          // For a category column, the slot whose column matches is found; if none matches, the
          // rows are not re-sorted, but the steps below still run.
          ColumnComparer comparer = new ColumnComparer();
          comparer.State = sortState;
          comparer.ColumnIndex = -1;
          for (int index = 0; index < this.categoryCount; ++index)
          {
            if (e.CellIndex == this.categoryColumns[index])
            {
              comparer.ColumnIndex = index;
              break;
            }
          }
          if (comparer.ColumnIndex >= 0)
            this.rows.Sort(new Comparison<DetailRow>(comparer.bvx));
        }
      }
      // index now gives each row's new position, while the grid still holds the old order; each
      // Tag carries the position it must move to.
      for (int index = 0; index < this.rows.Count; ++index)
        this.rows[index].index = index;
      // Writing index into the order column and then sorting the grid on that column moves every
      // grid row to the same position as its DetailRow in rows.
      for (int index = 0; index < this.rows.Count; ++index)
      {
        Row row = this.grid.Rows[index];
        DetailRow tag = ((Section) row).Tag as DetailRow;
        if (tag != null)
          this.grid.SetValue(index, this.orderColumn, (object) tag.index);
      }
      this.grid.Sort(this.orderColumn);
      // After the grid sort, grid row i matches rows[i]. Hidden rows show no number and restart
      // the count, so the next visible row is 1 again.
      int rowNumber = 0;
      for (int index = 0; index < this.rows.Count; ++index)
      {
        DetailRow detail = this.rows[index];
        if (detail.isHidden)
        {
          rowNumber = 0;
          this.grid.SetValue(index, this.numberColumn, (object) string.Empty);
        }
        else
        {
          ++rowNumber;
          this.grid.SetValue(index, this.numberColumn, rowNumber.ToString());
        }
      }
    }
    finally
    {
      ((Control) this.grid).ResumeLayout();
    }
  }

  /// <summary>
  /// Builds a header row and then one GridRow per row in current order, placing each value at its
  /// grid column minus one: the number column is dropped, and the order column falls outside the
  /// orderColumn-1 cells. The list then goes to GridClipboard.CopyRowsToClipboard.
  /// </summary>
  public void PaintContent(Graphics graphics, StyleConfig style)
  {
    PrintContext printContext = new PrintContext();
    printContext.Host = this;
    printContext.Items = new List<GridRow>();
    // bwd adds the header row first, so it comes before every data row in Items.
    Action<string[]> prepare = new Action<string[]>(printContext.bwd);
    prepare(this.categoryNames);
    string str = this.decimals <= 0 ? StringResourceLoader.LookupString(-622415529) : string.Format(StringResourceLoader.LookupString(-622415542), this.decimals);
    for (int index = 0; index < this.rows.Count; ++index)
    {
      DetailRow detail = this.rows[index];
      GridRow gridRow = new GridRow(this.orderColumn - 1, GridRow.RowKind.Normal);
      // Every present column is at least 1, so >= 1 checks for presence and the shifted index is
      // never negative.
      if (this.layerColumn >= 1)
        gridRow.SetCell(this.layerColumn - 1, new SortKey(detail.name));
      // Codes, seq numbers and amounts use the Numeric kind; names and captions use the default
      // kind.
      if (this.codeColumn >= 1)
        gridRow.SetCell(this.codeColumn - 1, new SortKey(detail.code.ToString(), SortKey.SortKind.Numeric));
      if (detail.unit == null)
      {
        if (this.firstLabelColumn >= 1)
          gridRow.SetCell(this.firstLabelColumn - 1, new SortKey(StringResourceLoader.LookupString(-622450135)));
      }
      else
      {
        if (this.itemColumn >= 1)
          gridRow.SetCell(this.itemColumn - 1, new SortKey(detail.unit.GetCaption().ToString()));
        // The loop is bounded by the unit's own path Count, not by categoryNames.Length as on
        // screen.
        for (int index1 = 0; index1 < detail.unit.GetPath().Count; ++index1)
        {
          if (this.categoryColumns[index1] >= 1)
            gridRow.SetCell(this.categoryColumns[index1] - 1, new SortKey(detail.unit.GetPath()[index1].ToString()));
        }
      }
      if (this.seqColumn >= 1)
        gridRow.SetCell(this.seqColumn - 1, new SortKey(detail.order.ToString(), SortKey.SortKind.Numeric));
      if (this.table.TableType != SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表 || detail.order == 1)
      {
        if (this.amountColumn >= 1)
          gridRow.SetCell(this.amountColumn - 1, new SortKey(detail.amount.ToString(str, (IFormatProvider) CultureInfo.InvariantCulture), SortKey.SortKind.Numeric));
      }
      if (this.tallyColumn >= 1)
      {
        for (int index1 = 0; index1 < detail.amountHistory.Count; ++index1)
          gridRow.SetCell(this.tallyColumn + index1 - 1, new SortKey(detail.amountHistory[index1].ToString(str, (IFormatProvider) CultureInfo.InvariantCulture), SortKey.SortKind.Numeric));
      }
      printContext.Items.Add(gridRow);
    }
    // The last argument is the first tally cell in GridRow terms, or -1 when there are no tally
    // columns.
    GridClipboard.CopyRowsToClipboard(printContext.Items, this.settings, graphics, style, this.tallyColumn >= 1 ? this.tallyColumn - 1 : -1);
  }

  public void ProcessMessage(ref Message message)
  {
    this.grid.ForwardToHandle(ref message);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.grid = new MultiRowGrid();
    this.SuspendLayout();
    this.grid.AllowUserToAddRows = false;
    this.grid.Dock = DockStyle.Fill;
    this.grid.Location = new Point(0, 0);
    this.grid.Name = StringResourceLoader.LookupString(-622451303);
    this.grid.Size = new Size(409, 238);
    this.grid.TabIndex = 0;
    this.grid.Text = StringResourceLoader.LookupString(-622451303);
    this.grid.CellClick += new EventHandler<CellEventArgs>(this.OnCellClick);
    this.AutoScaleDimensions = new SizeF(6f, 12f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add((Control) this.grid);
    this.Name = StringResourceLoader.LookupString(-622415522);
    this.Size = new Size(409, 238);
    this.ResumeLayout(false);
  }

  /// <summary>
  /// Returns 0 for every pair, so comparers that use it always decide by the tie-break that
  /// follows.
  /// </summary>
  private static int CompareNone(DetailRow first, DetailRow second) => 0;

  private sealed partial class LayoutHolder
  {
    /// <summary>
    /// Shared by the constructor and SortContext, so both read the same table.
    /// </summary>
    public SheetSettings.SummaryTable Layout;
  }

  private sealed partial class ColumnSortState
  {
    /// <summary>
    /// OnCellClick sets this to CompareNone before any sort; bvp and ThenByPosition call it.
    /// </summary>
    public Comparison<DetailRow> Comparer;
    public TallyGridControl Owner;

    /// <summary>
    /// Reverses the shown order: index holds each row's current position, and rows equal under
    /// Comparer take their reversed position.
    /// </summary>
    public int bvp(DetailRow x, DetailRow y)
    {
      int result = this.Comparer(y, x);
      return result != 0 ? result : y.index.CompareTo(x.index);
    }

    /// <summary>
    /// Used when going from Descending to Ascending; reversing the descending order again restores
    /// the ascending one.
    /// </summary>
    public int bvq(DetailRow x, DetailRow y) => this.bvp(x, y);

    /// <summary>
    /// Ascending by one column; ties keep their current order, so the parts of a split total stay
    /// together.
    /// </summary>
    public int ThenByPosition(int result, DetailRow x, DetailRow y)
    {
      // Because index differs for every row, the result is never 0 for two distinct rows, so
      // List.Sort, which is not stable, still keeps tied rows in their present order.
      if (result == 0)
        result = this.Comparer(x, y);
      return result != 0 ? result : x.index.CompareTo(y.index);
    }

    public int bvr(DetailRow x, DetailRow y) => this.ThenByPosition(string.Compare(x.name, y.name), x, y);

    public int bvs(DetailRow x, DetailRow y) => this.ThenByPosition(x.code.CompareTo(y.code), x, y);

    public int bvt(DetailRow x, DetailRow y)
    {
      int result;
      // When TryCompareNullValues returns false, the two units' captions are compared.
      if (!DetailSortComparer.TryCompareNullValues(x, y, out result))
        result = x.unit.GetCaption().CompareTo(y.unit.GetCaption());
      return this.ThenByPosition(result, x, y);
    }

    public int bvu(DetailRow x, DetailRow y) => this.ThenByPosition(x.amount.CompareTo(y.amount), x, y);
  }

  private sealed partial class ColumnComparer
  {
    public ColumnSortState State;
    public int ColumnIndex;

    /// <summary>
    /// Compares both units' path values at ColumnIndex, after the same null handling as bvt, then
    /// breaks ties by position.
    /// </summary>
    public int bvx(DetailRow x, DetailRow y)
    {
      int result;
      if (!DetailSortComparer.TryCompareNullValues(x, y, out result))
        result = x.unit.GetPath()[this.ColumnIndex].CompareTo(y.unit.GetPath()[this.ColumnIndex]);
      return this.State.ThenByPosition(result, x, y);
    }
  }

  private sealed partial class SortContext
  {
    public LayoutHolder Context;
    public List<SheetSettings.ItemSet.EKoumoku> Entries;

    /// <summary>
    /// Initial row order: by the table's sort columns; the parts of a split tally total follow
    /// their order number.
    /// </summary>
    public int bwa(DetailRow x, DetailRow y)
    {
      // Uses DetailSortComparer over the excluded-items list; in e拾い集計表, ties fall to order, so
      // the parts of a split total appear as 1, 2, 3.
      int result = new DetailSortComparer(this.Entries).Compare(x, y);
      if (result == 0 && this.Context.Layout.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表)
        result = x.order.CompareTo(y.order);
      return result;
    }
  }

  private sealed partial class PrintContext
  {
    public List<GridRow> Items;
    public TallyGridControl Host;

    /// <summary>
    /// Adds the header row: the caption of every captioned column, in the same cells as the data
    /// rows.
    /// </summary>
    public void bwd(string[] names)
    {
      // Uses the same cell count and minus-one shift as the data rows; seq and tally cells stay
      // empty because they have no caption.
      GridRow row = new GridRow(this.Host.orderColumn - 1, GridRow.RowKind.Header);
      if (this.Host.layerColumn >= 1)
        row.SetCell(this.Host.layerColumn - 1, new SortKey(StringResourceLoader.LookupString(-622416592)));
      if (this.Host.codeColumn >= 1)
        row.SetCell(this.Host.codeColumn - 1, new SortKey(StringResourceLoader.LookupString(-622460827)));
      if (this.Host.itemColumn >= 1)
        row.SetCell(this.Host.itemColumn - 1, new SortKey(StringResourceLoader.LookupString(-622451242)));
      for (int index = 0; index < this.Host.categoryCount; ++index)
      {
        if (this.Host.categoryColumns[index] >= 1)
          row.SetCell(this.Host.categoryColumns[index] - 1, new SortKey(names[index]));
      }
      if (this.Host.amountColumn >= 1)
        row.SetCell(this.Host.amountColumn - 1, new SortKey(StringResourceLoader.LookupString(-622459369)));
      this.Items.Add(row);
    }
  }
}
