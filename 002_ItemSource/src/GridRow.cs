internal sealed partial class GridRow
{
  public GridRow.RowKind Style;
  private SortKey[] cells;

  /// <summary>
  /// The cell count is fixed. Cells that are never set stay null.
  /// </summary>
  public GridRow(int cellCount, GridRow.RowKind style)
  {
    this.Style = style;
    this.cells = new SortKey[cellCount];
  }

  /// <summary>
  /// Returns null for a cell that was never set.
  /// </summary>
  public SortKey GetCell(int index) => this.cells[index];

  public void SetCell(int index, SortKey value) => this.cells[index] = value;

  public int CellCount() => this.cells.Length;

  /// <summary>
  /// Header rows carry the column captions; Normal rows the data.
  /// </summary>
  public enum RowKind
  {
    Normal,
    Header
  }
}
