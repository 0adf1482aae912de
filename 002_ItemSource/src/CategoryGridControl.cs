/*
 * Shows a summary table's items in a grid, one row per item, with a row-number column first and
 * then one column per selected item kind. The constructor works out column positions from the
 * table's selected kinds and copies or groups the source items. It then sorts them, sizes the
 * headers from the table's Layout and fills the cells. RefreshView writes the user's widths and
 * zoom back into the same Layout fields. Clicking a header re-sorts the items list, and a trailing
 * sort column holding each item's Index reorders the grid rows to match. PaintContent rebuilds the
 * same columns, without the row number, as GridRow objects for GridClipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;
using System.ComponentModel;

internal sealed partial class CategoryGridControl : UserControl, IControlWindow {
    private MultiRowGrid grid;
    /// <summary>
    /// Rows in display order; row i of the grid always shows items[i], and each item's Index equals
    /// its position after every sort.
    /// </summary>
    private List<ReportColumn> items;
    private SheetSettings sheetSettings;
    /// <summary>
    /// Table whose Layout supplies and receives the column widths and zoom; IsFor matches on this
    /// reference.
    /// </summary>
    private SheetSettings.SummaryTable summaryTable;
    private string[] categoryNames;
    /// <summary>
    /// Grid column of each category by category position, or -1 where that category is not
    /// selected.
    /// </summary>
    private readonly int[] categoryColumns = new int[10];
    /// <summary>
    /// The row-number column is always column 0, so every data column starts at 1.
    /// </summary>
    private readonly int numberColumn;
    /// <summary>
    /// Column fields here stay -1 when their kind is not in the selection, and the code tests for
    /// that before touching the grid.
    /// </summary>
    private readonly int layerColumn;
    private readonly int idColumn;
    private readonly int workItemColumn;
    private readonly int categoryCount;
    private readonly int quantityColumn;
    /// <summary>
    /// Column after the last shown one; it receives each row's Index so the grid can be sorted to
    /// match items, and sortColumn - 1 is the cell count of each printed row.
    /// </summary>
    private readonly int sortColumn;
    /// <summary>
    /// First work-item or category column in selection order; items without a Format show the
    /// placeholder text here.
    /// </summary>
    private readonly int firstCategoryColumn;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Designer constructor: it builds the grid only, so the column fields stay 0 and sheetSettings
    /// stays null, which RefreshView checks for.
    /// </summary>
    public CategoryGridControl() {
        InitializeComponent();
        this.Dock = DockStyle.Fill;
    }
    /// <summary>
    /// The call to this() runs InitializeComponent first, so the grid exists before the template
    /// and cells are set here.
    /// </summary>
    public CategoryGridControl(SheetSettings.SummaryTable table, SheetSettings settings, string[] names, List<ReportColumn> source) : this() {
        ColumnOrderState orderState = new ColumnOrderState();
        sheetSettings = settings;
        summaryTable = table;
        categoryNames = names;
        categoryCount = categoryNames.Length;
        // Both lists are fresh copies, so dsr receives lists that are separate from the ItemSet's
        // own.
        List<SheetSettings.ItemSet.EKoumoku> selected = new List<SheetSettings.ItemSet.EKoumoku>(summaryTable.ItemSet.SelectedItems);
        orderState.columnOrder = new List<SheetSettings.ItemSet.EKoumoku>(summaryTable.ItemSet.ExcludedItems);
        SheetSettings.ItemSet.dsr(selected, orderState.columnOrder, true, table.TableType, categoryCount);
        // For e拾い表 every source item keeps its own row; other table types fold equal items into
        // one row each through GroupItems, with the count in Level.
        if (table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表) {
            items = new List<ReportColumn>(source);
        } else {
            items = new List<ReportColumn>(GroupItems(source, selected));
        }
        // Column 0 is the row number; each kind in selected then takes the next column in list
        // order, and unselected kinds keep -1. For example, selected = [eLayerName, e区分2, e数量]
        // gives layer 1, categoryColumns[1] 2, quantity 3, firstCategoryColumn 2 and sortColumn 4.
        numberColumn = 0;
        layerColumn = -1;
        idColumn = -1;
        workItemColumn = -1;
        for (int i = 0; i < categoryColumns.Length; i++) {
            categoryColumns[i] = -1;
        }
        firstCategoryColumn = -1;
        quantityColumn = -1;
        int nextColumn = 1;
        foreach (SheetSettings.ItemSet.EKoumoku kind in selected) {
            switch (kind) {
            case SheetSettings.ItemSet.EKoumoku.eLayerName:
                layerColumn = nextColumn++;
                break;
            case SheetSettings.ItemSet.EKoumoku.e識別番号:
                idColumn = nextColumn++;
                break;
            case SheetSettings.ItemSet.EKoumoku.e工事項目:
                workItemColumn = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = workItemColumn;
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分1:
                categoryColumns[0] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[0];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分2:
                categoryColumns[1] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[1];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分3:
                categoryColumns[2] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[2];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分4:
                categoryColumns[3] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[3];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分5:
                categoryColumns[4] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[4];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分6:
                categoryColumns[5] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[5];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分7:
                categoryColumns[6] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[6];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分8:
                categoryColumns[7] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[7];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分9:
                categoryColumns[8] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[8];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e区分10:
                categoryColumns[9] = nextColumn++;
                if (firstCategoryColumn < 0) {
                    firstCategoryColumn = categoryColumns[9];
                }
                break;
            case SheetSettings.ItemSet.EKoumoku.e数量:
                quantityColumn = nextColumn++;
                break;
            }
        }
        sortColumn = nextColumn++;
        int rowNumber;
        // The ID and quantity cells are right-aligned because they hold numbers.
        MultiRowHeaderTemplate template = new MultiRowHeaderTemplate(sortColumn, -1);
        CellStyle rightAligned = new CellStyle();
        rightAligned.TextAlign = MultiRowContentAlignment.MiddleRight;
        if (idColumn >= 0) {
            ((Section)template.Row)[idColumn].Style = rightAligned;
        }
        if (quantityColumn >= 0) {
            ((Section)template.Row)[quantityColumn].Style = rightAligned;
        }
        grid.Template = template;
        // HorizontalResize takes a change in width, so passing the stored width minus the current
        // one sets the stored width: stored 80 and current 60 widens the cell by 20. RefreshView
        // writes each width back into the same Layout field, so the pairs must stay matched.
        ColumnHeaderSection header = grid.ColumnHeaders[0];
        Cell cell = ((Section)header)[numberColumn];
        cell.HorizontalResize(summaryTable.Layout.LeftMargin - cell.Width);
        if (layerColumn >= 0) {
            cell = ((Section)header)[layerColumn];
            cell.HorizontalResize(summaryTable.Layout.BottomMargin - cell.Width);
            cell.Value = StringResourceLoader.LookupString(-622416592);
        }
        if (idColumn >= 0) {
            cell = ((Section)header)[idColumn];
            cell.HorizontalResize(summaryTable.Layout.ColumnWidth - cell.Width);
            cell.Value = StringResourceLoader.LookupString(-622460827);
        }
        if (workItemColumn >= 0) {
            cell = ((Section)header)[workItemColumn];
            cell.HorizontalResize(summaryTable.Layout.RowHeight - cell.Width);
            cell.Value = StringResourceLoader.LookupString(-622451242);
        }
        // Category i takes its width from Layout.Offsets[i] and its caption from categoryNames[i].
        for (int i = 0; i < categoryCount; ++i) {
            if (categoryColumns[i] >= 0) {
                cell = ((Section)header)[categoryColumns[i]];
                cell.HorizontalResize(summaryTable.Layout.Offsets[i] - cell.Width);
                cell.Value = categoryNames[i];
            }
        }
        if (quantityColumn >= 0) {
            cell = ((Section)header)[quantityColumn];
            cell.HorizontalResize(summaryTable.Layout.FooterHeight - cell.Width);
            cell.Value = StringResourceLoader.LookupString(-622416773);
        }
        // The initial order comes from ItemSortComparer over columnOrder, the list built from
        // ExcludedItems and passed through dsr.
        items.Sort(orderState.dtc);
        grid.RowCount = items.Count;
        rowNumber = 0;
        // Each row is tagged with its item and each item's Index is set to its position; the click
        // handler relies on both to keep grid rows and items aligned.
        for (int i = 0; i < items.Count; i++) {
            ReportColumn item = items[i];
            item.Index = i;
            Row row = grid.Rows[i];
            ((Section)row).Tag = item;
            grid.SetValue(i, numberColumn, (++rowNumber).ToString());
            if (layerColumn >= 0) {
                grid.SetValue(i, layerColumn, item.Label.ToString());
            }
            if (idColumn >= 0) {
                grid.SetValue(i, idColumn, item.Depth.ToString());
            }
            // An item without a Format gets only the placeholder text in the first category-type
            // column, so the work-item and category cells stay empty.
            if (item.Format == null) {
                if (firstCategoryColumn >= 0) {
                    grid.SetValue(i, firstCategoryColumn, StringResourceLoader.LookupString(-622450135));
                }
            } else {
                if (workItemColumn >= 0) {
                    grid.SetValue(i, workItemColumn, item.Format.GetCaption().ToString());
                }
                for (int c = 0; c < categoryNames.Length; c++) {
                    if (categoryColumns[c] >= 0) {
                        // Format path position c maps to category c, so the path needs an entry
                        // for every category that has a column.
                        grid.SetValue(i, categoryColumns[c], item.Format.GetPath()[c].ToString());
                    }
                }
            }
            if (quantityColumn >= 0) {
                // Level is the grouped count from GroupItems, or the source value for e拾い表 tables.
                grid.SetValue(i, quantityColumn, item.Level.ToString());
            }
        }
        grid.ZoomFactor = summaryTable.Layout.Scale;
    }
    /// <summary>
    /// Folds source into groups under ItemSortComparer over the selected kinds. When ier yields no
    /// matching group, a copy of the item with Level 0 is added through ieu; either way, that
    /// group's Level is then incremented. Three items equal on every selected kind thus give one
    /// group with Level 3. Groups are new ReportColumn objects, so the source items' Level is not
    /// changed.
    /// </summary>
    private ItemList<ReportColumn> GroupItems(List<ReportColumn> source, List<SheetSettings.ItemSet.EKoumoku> order) {
        ItemList<ReportColumn> groups = new ItemList<ReportColumn>(new ItemSortComparer(order));
        foreach (ReportColumn item in source) {
            ReportColumn group;
            if (!groups.ier(item, out group)) {
                group = new ReportColumn(item);
                group.Level = 0;
                groups.ieu(group);
            }
            group.Level++;
        }
        return groups;
    }
    /// <summary>
    /// Matches by reference, not by contents.
    /// </summary>
    public bool IsFor(SheetSettings.SummaryTable table) {
        return object.ReferenceEquals(table, summaryTable);
    }
    /// <summary>
    /// Copies the user's current column widths and zoom into the table's Layout, using the same
    /// field for each column as the constructor read; unshown columns leave their fields untouched.
    /// </summary>
    public void RefreshView() {
        if (sheetSettings == null) {
            return;
        }
        ColumnHeaderSection header = grid.ColumnHeaders[0];
        Cell cell = ((Section)header)[numberColumn];
        summaryTable.Layout.LeftMargin = cell.Width;
        if (layerColumn >= 0) {
            cell = ((Section)header)[layerColumn];
            summaryTable.Layout.BottomMargin = cell.Width;
        }
        if (idColumn >= 0) {
            cell = ((Section)header)[idColumn];
            summaryTable.Layout.ColumnWidth = cell.Width;
        }
        if (workItemColumn >= 0) {
            cell = ((Section)header)[workItemColumn];
            summaryTable.Layout.RowHeight = cell.Width;
        }
        for (int i = 0; i < categoryCount; i++) {
            if (categoryColumns[i] >= 0) {
                cell = ((Section)header)[categoryColumns[i]];
                summaryTable.Layout.Offsets[i] = cell.Width;
            }
        }
        if (quantityColumn >= 0) {
            cell = ((Section)header)[quantityColumn];
            summaryTable.Layout.FooterHeight = cell.Width;
        }
        summaryTable.Layout.Scale = grid.ZoomFactor;
    }
    /// <summary>
    /// True for any shown data column; the row-number column and the sort column are not sortable.
    /// </summary>
    private bool IsSortableColumn(int column) {
        if (column == layerColumn) {
            return true;
        }
        if (column == idColumn) {
            return true;
        }
        if (column == workItemColumn) {
            return true;
        }
        for (int i = 0; i < categoryCount; i++) {
            if (column == categoryColumns[i]) {
                return true;
            }
        }
        if (column == quantityColumn) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only clicks on the header of a sortable column act. The first click on a column sorts
    /// ascending by that column, and each later click on the same column reverses the current
    /// order. Clicking another column clears the other glyphs, so that column starts ascending
    /// again.
    /// </summary>
    private void OnGridCellClick(object sender, CellEventArgs e) {
        if (e.Scope != CellScope.ColumnHeader) {
            return;
        }
        if (!IsSortableColumn(e.CellIndex)) {
            return;
        }
        // Layout is suspended for the whole re-sort and resumed in finally, so it resumes even if
        // a comparer throws.
        try {
            SortState sortState = new SortState();
            grid.SuspendLayout();
            ColumnHeaderCell clicked = null;
            ColumnHeaderSection header = grid.ColumnHeaders[0];
            // Columns 1 to sortColumn - 1 are the shown data columns; all but the clicked one lose
            // their sort glyph.
            for (int i = 1; i < sortColumn; i++) {
                ColumnHeaderCell cell = ((Section)header)[i] as ColumnHeaderCell;
                if (i == e.CellIndex) {
                    clicked = cell;
                    continue;
                }
                cell.SortGlyphDirection = SortOrder.None;
            }
            // CompareDefault ties every pair, so in SortState only the column comparison and Index
            // decide the order.
            sortState.comparison = CompareDefault;
            if (clicked != null) {
                // Both later-click branches reverse by Index: items with Index 0, 1, 2 come out as
                // 2, 1, 0, so each click flips the shown order whichever glyph is set.
                if (clicked.SortGlyphDirection == SortOrder.Ascending) {
                    clicked.SortGlyphDirection = SortOrder.Descending;
                    items.Sort(sortState.dte);
                } else if (clicked.SortGlyphDirection == SortOrder.Descending) {
                    clicked.SortGlyphDirection = SortOrder.Ascending;
                    items.Sort(sortState.dtf);
                } else {
                    // First click on this column: sort ascending by its value, keeping ties in
                    // their current order.
                    clicked.SortGlyphDirection = SortOrder.Ascending;
                    if (e.CellIndex == layerColumn) {
                        items.Sort(sortState.dtg);
                    } else if (e.CellIndex == idColumn) {
                        items.Sort(sortState.dth);
                    } else if (e.CellIndex == workItemColumn) {
                        items.Sort(sortState.dti);
                    } else if (e.CellIndex == quantityColumn) {
                        items.Sort(sortState.dtj);
                    } else {
                        // Any remaining sortable column is a category, and its slot index picks
                        // which path entry dtm compares.
                        CategorySortState categorySort = new CategorySortState();
                        categorySort.sortState = sortState;
                        categorySort.categoryIndex = -1;
                        for (int i = 0; i < categoryCount; i++) {
                            if (e.CellIndex == categoryColumns[i]) {
                                categorySort.categoryIndex = i;
                                break;
                            }
                        }
                        if (categorySort.categoryIndex >= 0) {
                            items.Sort(categorySort.dtm);
                        }
                    }
                }
                // Index is rewritten to the new position before it is copied into the sort column.
                for (int i = 0; i < items.Count; i++) {
                    items[i].Index = i;
                }
                // Each grid row still holds its item in Tag; writing that item's new Index into
                // sortColumn and sorting the grid by it moves grid row i to show items[i].
                for (int i = 0; i < items.Count; i++) {
                    Row row = grid.Rows[i];
                    ReportColumn item = ((Section)row).Tag as ReportColumn;
                    if (item != null) {
                        grid.SetValue(i, sortColumn, item.Index);
                    }
                }
                grid.Sort(sortColumn);
                // Numbering restarts after every IsDirty item, which gets an empty number cell:
                // rows a, b (dirty), c, d are numbered 1, blank, 1, 2.
                int rowNumber = 0;
                for (int i = 0; i < items.Count; i++) {
                    ReportColumn item = items[i];
                    if (item.IsDirty) {
                        rowNumber = 0;
                        grid.SetValue(i, numberColumn, string.Empty);
                    } else {
                        grid.SetValue(i, numberColumn, (++rowNumber).ToString());
                    }
                }
            }
        } finally {
            grid.ResumeLayout();
        }
    }
    /// <summary>
    /// Builds a header row through dtp, then one GridRow per item in the current items order, and
    /// hands them with the sheet settings, graphics and style to GridClipboard.CopyRowsToClipboard.
    /// The row-number column is left out, so grid column c lands in cell c - 1, and the &gt;= 1
    /// tests skip columns that are -1.
    /// </summary>
    public void PaintContent(Graphics graphics, StyleConfig style) {
        RowPrinter printer = new RowPrinter();
        printer.owner = this;
        printer.printRows = new List<GridRow>();
        System.Action<string[]> addHeaders = printer.dtp;
        addHeaders(categoryNames);
        for (int i = 0; i < items.Count; i++) {
            ReportColumn item = items[i];
            GridRow row = new GridRow(sortColumn - 1, GridRow.RowKind.Normal);
            if (layerColumn >= 1) {
                row.SetCell(layerColumn - 1, new SortKey(item.Label));
            }
            if (idColumn >= 1) {
                row.SetCell(idColumn - 1, new SortKey(item.Depth.ToString(), SortKey.SortKind.RIGHT));
            }
            if (item.Format == null) {
                if (firstCategoryColumn >= 1) {
                    row.SetCell(firstCategoryColumn - 1, new SortKey(StringResourceLoader.LookupString(-622450135)));
                }
            } else {
                if (workItemColumn >= 1) {
                    row.SetCell(workItemColumn - 1, new SortKey(item.Format.GetCaption().ToString()));
                }
                // This loop runs over the Format path's length, so categoryColumns is indexed by
                // path position and the path must not be longer than its ten slots.
                for (int c = 0; c < item.Format.GetPath().Count; c++) {
                    if (categoryColumns[c] >= 1) {
                        row.SetCell(categoryColumns[c] - 1, new SortKey(item.Format.GetPath()[c].ToString()));
                    }
                }
            }
            if (quantityColumn >= 1) {
                row.SetCell(quantityColumn - 1, new SortKey(item.Level.ToString(), SortKey.SortKind.RIGHT));
            }
            printer.printRows.Add(row);
        }
        GridClipboard.CopyRowsToClipboard(printer.printRows, sheetSettings, graphics, style, -1);
    }
    /// <summary>
    /// Passes the window message on to the grid.
    /// </summary>
    public void ProcessMessage(ref Message m) {
        grid.ForwardToHandle(ref m);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Creates the grid and wires CellClick to OnGridCellClick; the parameterized constructor needs
    /// the grid to exist before its body runs.
    /// </summary>
    private void InitializeComponent() {
        this.grid = new MultiRowGrid();
        this.SuspendLayout();
        this.grid.AllowUserToAddRows = false;
        this.grid.Dock = DockStyle.Fill;
        this.grid.Location = new Point(0, 0);
        this.grid.Name = StringResourceLoader.LookupString(-622451303);
        this.grid.Size = new Size(409, 238);
        this.grid.TabIndex = 0;
        this.grid.Text = StringResourceLoader.LookupString(-622451303);
        this.grid.CellClick += this.OnGridCellClick;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.grid);
        this.Name = StringResourceLoader.LookupString(-622416963);
        this.Size = new Size(409, 238);
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Neutral tie comparison used as SortState.comparison: every pair is equal, so ties fall
    /// through to Index.
    /// </summary>
    private static int CompareDefault(ReportColumn left, ReportColumn right) {
        return 0;
    }
    private sealed partial class ColumnOrderState {
        /// <summary>
        /// Kind order used by the initial sort; it is set from ExcludedItems before dsr is called
        /// on it.
        /// </summary>
        public List<SheetSettings.ItemSet.EKoumoku> columnOrder;
        /// <summary>
        /// Initial row order: by the table's sort columns.
        /// </summary>
        public int dtc(ReportColumn x, ReportColumn y) {
            return new ItemSortComparer(columnOrder).Compare(x, y);
        }
    }
    private sealed partial class SortState {
        /// <summary>
        /// Secondary comparison consulted when a column comparison ties; the click handler sets it
        /// to CompareDefault.
        /// </summary>
        public Comparison<ReportColumn> comparison;
        /// <summary>
        /// Reverses the shown order: Index holds each item's current position, and items equal
        /// under comparison take their reversed position.
        /// </summary>
        public int dte(ReportColumn x, ReportColumn y) {
            int result = comparison(y, x);
            return result != 0 ? result : y.Index.CompareTo(x.Index);
        }
        /// <summary>
        /// Same reversal as dte; used when the glyph goes from Descending back to Ascending.
        /// </summary>
        public int dtf(ReportColumn x, ReportColumn y) {
            return dte(x, y);
        }
        /// <summary>
        /// Ascending by one column; ties keep their current order.
        /// </summary>
        public int ThenByPosition(int result, ReportColumn x, ReportColumn y) {
            // A zero column result falls through to comparison, then to Index; because List.Sort
            // is not stable, the Index tie-break is what keeps equal items in their current order.
            if (result == 0) {
                result = comparison(x, y);
            }
            return result != 0 ? result : x.Index.CompareTo(y.Index);
        }
        public int dtg(ReportColumn x, ReportColumn y) {
            // Culture-sensitive comparison of Label, in which a null Label sorts before any
            // string.
            return ThenByPosition(string.Compare(x.Label, y.Label), x, y);
        }
        public int dth(ReportColumn x, ReportColumn y) {
            return ThenByPosition(x.Depth.CompareTo(y.Depth), x, y);
        }
        /// <summary>
        /// TryCompareNulls settles the pair when it returns true; otherwise the Format captions are
        /// compared.
        /// </summary>
        public int dti(ReportColumn x, ReportColumn y) {
            int result;
            if (!ItemSortComparer.TryCompareNulls(x, y, out result)) {
                result = x.Format.GetCaption().CompareTo(y.Format.GetCaption());
            }
            return ThenByPosition(result, x, y);
        }
        public int dtj(ReportColumn x, ReportColumn y) {
            return ThenByPosition(x.Level.CompareTo(y.Level), x, y);
        }
    }
    private sealed partial class CategorySortState {
        public SortState sortState;
        /// <summary>
        /// Position in the Format path that dtm compares, found from the clicked column; -1 means
        /// no category matched, and then no sort is done.
        /// </summary>
        public int categoryIndex;
        /// <summary>
        /// Compares the categoryIndex entry of each path, with the same TryCompareNulls and Index
        /// handling as dti.
        /// </summary>
        public int dtm(ReportColumn x, ReportColumn y) {
            int result;
            if (!ItemSortComparer.TryCompareNulls(x, y, out result)) {
                result = x.Format.GetPath()[categoryIndex].CompareTo(y.Format.GetPath()[categoryIndex]);
            }
            return sortState.ThenByPosition(result, x, y);
        }
    }
    private sealed partial class RowPrinter {
        public List<GridRow> printRows;
        public CategoryGridControl owner;
        /// <summary>
        /// Adds the header row: the caption of every shown column, in the same cells as the data
        /// rows.
        /// </summary>
        public void dtp(string[] names) {
            // The header row has as many cells as a data row, with fixed captions for the set
            // kinds and names[i] for category i.
            GridRow row = new GridRow(owner.sortColumn - 1, GridRow.RowKind.Header);
            if (owner.layerColumn >= 1) {
                row.SetCell(owner.layerColumn - 1, new SortKey(StringResourceLoader.LookupString(-622416592)));
            }
            if (owner.idColumn >= 1) {
                row.SetCell(owner.idColumn - 1, new SortKey(StringResourceLoader.LookupString(-622460827)));
            }
            if (owner.workItemColumn >= 1) {
                row.SetCell(owner.workItemColumn - 1, new SortKey(StringResourceLoader.LookupString(-622451242)));
            }
            for (int i = 0; i < owner.categoryCount; i++) {
                if (owner.categoryColumns[i] >= 1) {
                    row.SetCell(owner.categoryColumns[i] - 1, new SortKey(names[i]));
                }
            }
            if (owner.quantityColumn >= 1) {
                row.SetCell(owner.quantityColumn - 1, new SortKey(StringResourceLoader.LookupString(-622416773)));
            }
            printRows.Add(row);
        }
    }
}
