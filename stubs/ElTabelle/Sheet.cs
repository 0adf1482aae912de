// Stand-in for the spreadsheet control library (GrapeCity.Win.ElTabelleSheet), written from the program's calls:
// the sheet control, indexed [column, row], with its cell store, range settings, painting, scrolling, in-place
// editing and the notifications raised for the user's actions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet.Editors;

namespace GrapeCity.Win.ElTabelleSheet
{
    public class Sheet : UserControl, ISupportInitialize
    {
        /// <summary>What one cell holds; unset settings fall back to the column's, then the sheet's.</summary>
        internal class CellData
        {
            public object Value;
            public object Tag;
            public bool? Enabled;
            public bool? CanActivate;
            public Color? ForeColor;
            public Color? BackColor;
            public PatternStyle? Pattern;
            public EditorBase Editor;
        }

        private readonly List<SheetColumn> columns = new List<SheetColumn>();
        private readonly List<SheetRowItem> rows = new List<SheetRowItem>();
        private readonly List<Range> merges = new List<Range>();
        private readonly ShortCuts shortCuts = new ShortCuts();
        private readonly VScrollBar verticalBar = new VScrollBar();
        private readonly HScrollBar horizontalBar = new HScrollBar();
        private Range cellRange;
        private Position active = new Position(-1, -1);
        private int topColumn;
        private int topRow;
        private int columnHeaderHeight = 20;
        private int rowHeaderWidth = 32;
        private SheetData data;
        private ScrollBars scrollBars = ScrollBars.Both;
        private Control editControl;
        private Position editPosition;

        public Sheet()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            AllowClipboard = true;
            verticalBar.Visible = false;
            horizontalBar.Visible = false;
            verticalBar.Scroll += delegate { SetTop(topColumn, verticalBar.Value); };
            horizontalBar.Scroll += delegate { SetTop(horizontalBar.Value, topRow); };
            Controls.Add(verticalBar);
            Controls.Add(horizontalBar);
        }

        public event CellNotifyEventHandler CellNotify;

        public event ValueChangedEventHandler ValueChanged;

        public event EnterEditEventHandler EnterEdit;

        public event LeaveEditEventHandler LeaveEdit;

        public event EventHandler EnteredCell;

        public event ClippingDataEventHandler ClippingData;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            LayoutChanged();
        }

        // ---- Store ----

        public Cell this[int column, int row]
        {
            get
            {
                if (column >= 0)
                    ColumnAt(column);
                return new Cell(this, column, row);
            }
        }

        /// <summary>Sets the column count, widths, column editors, row count and header sizes of a saved layout.</summary>
        public SheetData Data
        {
            get { return data; }
            set
            {
                data = value;
                if (value == null)
                    return;
                columns.Clear();
                for (int c = 0; c < value.Widths.Count; c++)
                {
                    SheetColumn column = ColumnAt(c);
                    column.width = value.Widths[c];
                    column.Editor = value.Editors[c];
                }
                if (value.Rows >= 0)
                    MaxRows = value.Rows;
                if (value.ColumnHeaderHeight >= 0)
                    columnHeaderHeight = value.ColumnHeaderHeight;
                if (value.RowHeaderWidth >= 0)
                    rowHeaderWidth = value.RowHeaderWidth;
                if (value.ScrollBars.HasValue)
                    scrollBars = value.ScrollBars.Value;
                LayoutChanged();
            }
        }

        public int MaxRows
        {
            get { return rows.Count; }
            set
            {
                EndEditing(true);
                while (rows.Count < value)
                    rows.Add(new SheetRowItem { Owner = this });
                if (rows.Count > Math.Max(0, value))
                    rows.RemoveRange(Math.Max(0, value), rows.Count - Math.Max(0, value));
                if (active.Row >= rows.Count)
                    active = new Position(active.Column, rows.Count - 1);
                LayoutChanged();
            }
        }

        public SheetColumns Columns { get { return new SheetColumns(this); } }

        public SheetRows Rows { get { return new SheetRows(this); } }

        public ColumnHeaders ColumnHeaders { get { return new ColumnHeaders(this); } }

        public RowHeaders RowHeaders { get { return new RowHeaders(this); } }

        public ShortCuts ShortCuts { get { return shortCuts; } }

        public bool HighlightEditText { get; set; }

        /// <summary>Whether Ctrl+C, Ctrl+X, Ctrl+V and Delete work on the active cell.</summary>
        public bool AllowClipboard { get; set; }

        public Cursor CrossCursor { get; set; }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; LayoutChanged(); }
        }

        internal SheetColumn ColumnAt(int column)
        {
            while (columns.Count <= column)
                columns.Add(new SheetColumn { Owner = this });
            return columns[column];
        }

        internal SheetRowItem RowAt(int row)
        {
            return rows[row];
        }

        /// <summary>The stored data of a cell; null when it has none and create is false, or when the row does not exist.</summary>
        internal CellData GetData(int column, int row, bool create)
        {
            if (row < 0 || row >= rows.Count || column < 0)
                return null;
            List<CellData> cells = rows[row].Cells;
            if (column >= cells.Count)
            {
                if (!create)
                    return null;
                ColumnAt(column);
                while (cells.Count <= column)
                    cells.Add(null);
            }
            if (cells[column] == null && create)
                cells[column] = new CellData();
            return cells[column];
        }

        internal EditorBase EditorOf(int column, int row)
        {
            CellData d = GetData(column, row, false);
            if (d != null && d.Editor != null)
                return d.Editor;
            return column < columns.Count ? columns[column].Editor : null;
        }

        internal bool IsEnabled(int column, int row)
        {
            CellData d = GetData(column, row, false);
            return d == null || d.Enabled != false;
        }

        private bool CanActivate(int column, int row)
        {
            CellData d = GetData(column, row, false);
            if (d != null && d.CanActivate.HasValue)
                return d.CanActivate.Value;
            return column >= columns.Count || columns[column].CanActivate != false;
        }

        internal Color ForeColorOf(int column, int row)
        {
            CellData d = GetData(column, row, false);
            if (d != null && d.ForeColor.HasValue)
                return d.ForeColor.Value;
            if (column < columns.Count && columns[column].ForeColor.HasValue)
                return columns[column].ForeColor.Value;
            return ForeColor;
        }

        internal Color BackColorOf(int column, int row)
        {
            CellData d = GetData(column, row, false);
            if (d != null && d.BackColor.HasValue)
                return d.BackColor.Value;
            if (column < columns.Count && columns[column].BackColor.HasValue)
                return columns[column].BackColor.Value;
            return BackColor;
        }

        private PatternStyle? PatternOf(int column, int row)
        {
            CellData d = GetData(column, row, false);
            if (d != null && d.Pattern.HasValue)
                return d.Pattern;
            return column < columns.Count ? columns[column].Pattern : null;
        }

        public void InsertColumn(int column, int count, bool redraw)
        {
            EndEditing(true);
            ColumnAt(column);
            for (int i = 0; i < count; i++)
                columns.Insert(column, new SheetColumn { Owner = this });
            foreach (SheetRowItem row in rows)
            {
                if (row.Cells.Count > column)
                    row.Cells.InsertRange(column, new CellData[count]);
            }
            LayoutChanged();
        }

        public void RemoveColumn(int column, int count, bool redraw)
        {
            EndEditing(true);
            if (column >= columns.Count)
                return;
            count = Math.Min(count, columns.Count - column);
            columns.RemoveRange(column, count);
            foreach (SheetRowItem row in rows)
            {
                if (row.Cells.Count > column)
                    row.Cells.RemoveRange(column, Math.Min(count, row.Cells.Count - column));
            }
            LayoutChanged();
        }

        public void RemoveRow(int row, bool redraw)
        {
            EndEditing(true);
            if (row < 0 || row >= rows.Count)
                return;
            rows.RemoveAt(row);
            if (active.Row >= rows.Count)
                active = new Position(active.Column, rows.Count - 1);
            LayoutChanged();
        }

        /// <summary>Joins the cells of a range; the first cell's text is drawn across it.</summary>
        public void Merge(Range range)
        {
            merges.Add(range);
            Invalidate();
        }

        // ---- The current range: the Cell* properties act on all its cells ----

        public Range CellRange
        {
            set { cellRange = value; }
        }

        public Position CellPosition
        {
            set { cellRange = new Range(value.Column, value.Row, value.Column, value.Row); }
        }

        /// <summary>The editor of the range's first cell; setting it gives each cell, or each whole column, a copy.</summary>
        public EditorBase CellEditor
        {
            get { return EditorOf(cellRange.FirstColumn, cellRange.FirstRow); }
            set
            {
                ApplyToRange(
                    delegate (SheetColumn c) { c.Editor = value == null ? null : (EditorBase)value.Clone(); },
                    delegate (CellData d) { d.Editor = value == null ? null : (EditorBase)value.Clone(); },
                    delegate (CellData d) { d.Editor = null; });
            }
        }

        public bool CellEnabled
        {
            get { return IsEnabled(cellRange.FirstColumn, cellRange.FirstRow); }
        }

        public bool CellCanActivate
        {
            set
            {
                ApplyToRange(delegate (SheetColumn c) { c.CanActivate = value; },
                    delegate (CellData d) { d.CanActivate = value; },
                    delegate (CellData d) { d.CanActivate = null; });
            }
        }

        public Color CellForeColor
        {
            set
            {
                ApplyToRange(delegate (SheetColumn c) { c.ForeColor = value; },
                    delegate (CellData d) { d.ForeColor = value; },
                    delegate (CellData d) { d.ForeColor = null; });
            }
        }

        public Color CellBackColor
        {
            set
            {
                ApplyToRange(delegate (SheetColumn c) { c.BackColor = value; },
                    delegate (CellData d) { d.BackColor = value; },
                    delegate (CellData d) { d.BackColor = null; });
            }
        }

        /// <summary>Checkered hatches the cells; any other value clears the pattern.</summary>
        public PatternStyle CellPatternStyle
        {
            set
            {
                PatternStyle? pattern = value == PatternStyle.Checkered ? value : (PatternStyle?)null;
                ApplyToRange(delegate (SheetColumn c) { c.Pattern = pattern; },
                    delegate (CellData d) { d.Pattern = pattern; },
                    delegate (CellData d) { d.Pattern = null; });
            }
        }

        public object CellValue
        {
            set
            {
                ApplyToRange(null, delegate (CellData d) { d.Value = value; }, delegate (CellData d) { d.Value = value; });
            }
        }

        /// <summary>
        /// Applies a setting to the current range. For whole columns, the column keeps it (for rows added later) and
        /// the existing cells drop their own; otherwise each cell of the block, or of the whole row, takes it.
        /// </summary>
        private void ApplyToRange(Action<SheetColumn> toColumn, Action<CellData> toCell, Action<CellData> toColumnCell)
        {
            Range r = cellRange;
            if (r.WholeColumns)
            {
                for (int c = r.FirstColumn; c <= r.LastColumn; c++)
                {
                    if (toColumn != null)
                        toColumn(ColumnAt(c));
                    for (int row = 0; row < rows.Count; row++)
                    {
                        CellData d = GetData(c, row, toColumn == null);
                        if (d != null)
                            toColumnCell(d);
                    }
                }
            }
            else
            {
                int lastColumn = r.Style == RangeStyle.Row ? Math.Max(columns.Count - 1, r.LastColumn) : r.LastColumn;
                int firstColumn = r.Style == RangeStyle.Row ? 0 : r.FirstColumn;
                for (int row = r.FirstRow; row <= r.LastRow && row < rows.Count; row++)
                {
                    for (int c = firstColumn; c <= lastColumn; c++)
                        toCell(GetData(c, row, true));
                }
            }
            Invalidate();
        }

        // ---- Active cell and scrolling ----

        public Position ActivePosition
        {
            get { return active; }
            set
            {
                EndEditing(true);
                active = value;
                ScrollIntoView(value);
                Invalidate();
            }
        }

        public Cell ActiveCell
        {
            get { return active.Row < 0 || active.Column < 0 ? null : this[active.Column, active.Row]; }
        }

        /// <summary>The first column and row shown.</summary>
        public Position TopLeft
        {
            get { return new Position(topColumn, topRow); }
            set { SetTop(value.Column, value.Row); }
        }

        private void SetTop(int column, int row)
        {
            EndEditing(true);
            topColumn = Math.Max(0, Math.Min(column, Math.Max(0, columns.Count - 1)));
            topRow = Math.Max(0, Math.Min(row, Math.Max(0, rows.Count - 1)));
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>Whether the range is on screen: wholly, or in part when partial is true.</summary>
        public bool InVisibleRange(Range range, bool partial)
        {
            Rectangle area = CellArea;
            Rectangle rect = RangeToRectangle(range);
            if (rect.Width <= 0 && rect.Height <= 0)
                return false;
            if (range.FirstColumn < topColumn || range.FirstRow < topRow)
                return partial && rect.IntersectsWith(area);
            return partial ? rect.IntersectsWith(area) : area.Contains(rect);
        }

        /// <summary>The client rectangle of a range.</summary>
        public Rectangle RangeToRectangle(Range range)
        {
            int left = ColumnLeft(range.FirstColumn);
            int top = RowTop(range.FirstRow);
            int right = ColumnLeft(range.LastColumn) + ColumnWidth(range.LastColumn);
            int bottom = RowTop(range.LastRow) + RowHeight(range.LastRow);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        private Rectangle CellArea
        {
            get
            {
                int width = ClientSize.Width - (verticalBar.Visible ? verticalBar.Width : 0);
                int height = ClientSize.Height - (horizontalBar.Visible ? horizontalBar.Height : 0);
                return new Rectangle(rowHeaderWidth, columnHeaderHeight, Math.Max(0, width - rowHeaderWidth), Math.Max(0, height - columnHeaderHeight));
            }
        }

        private int ColumnWidth(int column)
        {
            return column >= 0 && column < columns.Count ? columns[column].width : 0;
        }

        private int RowHeight(int row)
        {
            return row >= 0 && row < rows.Count ? rows[row].height : 0;
        }

        private int ColumnLeft(int column)
        {
            int x = rowHeaderWidth;
            if (column >= topColumn)
            {
                for (int c = topColumn; c < column; c++)
                    x += ColumnWidth(c);
            }
            else
            {
                for (int c = column; c < topColumn; c++)
                    x -= ColumnWidth(c);
            }
            return x;
        }

        private int RowTop(int row)
        {
            int y = columnHeaderHeight;
            if (row >= topRow)
            {
                for (int r = topRow; r < row; r++)
                    y += RowHeight(r);
            }
            else
            {
                for (int r = row; r < topRow; r++)
                    y -= RowHeight(r);
            }
            return y;
        }

        private void ScrollIntoView(Position p)
        {
            if (p.Row < 0 || p.Column < 0 || p.Row >= rows.Count || p.Column >= columns.Count)
                return;
            Rectangle area = CellArea;
            int column = Math.Min(topColumn, p.Column), row = Math.Min(topRow, p.Row);
            while (row < p.Row && Span(row, p.Row, false) > area.Height)
                row++;
            while (column < p.Column && Span(column, p.Column, true) > area.Width)
                column++;
            if (column != topColumn || row != topRow)
            {
                topColumn = column;
                topRow = row;
                UpdateScrollBars();
            }
        }

        /// <summary>The total width of columns, or height of rows, first to last.</summary>
        private int Span(int first, int last, bool ofColumns)
        {
            int total = 0;
            for (int i = first; i <= last; i++)
                total += ofColumns ? ColumnWidth(i) : RowHeight(i);
            return total;
        }

        internal void LayoutChanged()
        {
            topColumn = Math.Max(0, Math.Min(topColumn, columns.Count - 1));
            topRow = Math.Max(0, Math.Min(topRow, rows.Count - 1));
            if (AutoSize && Parent != null)
                Parent.PerformLayout(this, "Bounds");
            UpdateScrollBars();
            Invalidate();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = rowHeaderWidth, height = columnHeaderHeight;
            foreach (SheetColumn c in columns)
                width += c.width;
            foreach (SheetRowItem r in rows)
                height += r.height;
            return new Size(width + 1, height + 1);
        }

        private void UpdateScrollBars()
        {
            Size content = GetPreferredSize(Size.Empty);
            bool vertical = (scrollBars == ScrollBars.Vertical || scrollBars == ScrollBars.Both) && content.Height > ClientSize.Height && rows.Count > 1;
            bool horizontal = (scrollBars == ScrollBars.Horizontal || scrollBars == ScrollBars.Both) && content.Width > ClientSize.Width && columns.Count > 1;
            verticalBar.SetBounds(ClientSize.Width - verticalBar.Width, 0, verticalBar.Width, ClientSize.Height - (horizontal ? horizontalBar.Height : 0));
            horizontalBar.SetBounds(0, ClientSize.Height - horizontalBar.Height, ClientSize.Width - (vertical ? verticalBar.Width : 0), horizontalBar.Height);
            verticalBar.Maximum = Math.Max(0, rows.Count - 1);
            verticalBar.LargeChange = 1;
            verticalBar.Value = Math.Min(topRow, verticalBar.Maximum);
            horizontalBar.Maximum = Math.Max(0, columns.Count - 1);
            horizontalBar.LargeChange = 1;
            horizontalBar.Value = Math.Min(topColumn, horizontalBar.Maximum);
            verticalBar.Visible = vertical || topRow > 0 && scrollBars != ScrollBars.None && scrollBars != ScrollBars.Horizontal;
            horizontalBar.Visible = horizontal || topColumn > 0 && scrollBars != ScrollBars.None && scrollBars != ScrollBars.Vertical;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollBars();
        }

        private bool HitTest(Point point, out Position position)
        {
            position = new Position(-1, -1);
            Rectangle area = CellArea;
            if (!area.Contains(point))
                return false;
            int row = -1, column = -1;
            for (int r = topRow, y = columnHeaderHeight; r < rows.Count && y <= point.Y; y += RowHeight(r), r++)
            {
                if (point.Y < y + RowHeight(r))
                    row = r;
            }
            for (int c = topColumn, x = rowHeaderWidth; c < columns.Count && x <= point.X; x += ColumnWidth(c), c++)
            {
                if (point.X < x + ColumnWidth(c))
                    column = c;
            }
            if (row < 0 || column < 0)
                return false;
            foreach (Range m in merges)
            {
                if (m.Contains(column, row))
                    column = m.FirstColumn;
            }
            position = new Position(column, row);
            return true;
        }

        // ---- Painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle area = CellArea;
            using (Pen gridPen = new Pen(Color.FromArgb(208, 208, 208)))
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            {
                g.SetClip(area);
                for (int r = topRow, y = columnHeaderHeight; r < rows.Count && y < area.Bottom; y += RowHeight(r), r++)
                {
                    for (int c = topColumn, x = rowHeaderWidth; c < columns.Count && x < area.Right; x += ColumnWidth(c), c++)
                    {
                        if (ColumnWidth(c) <= 0 || IsCovered(c, r))
                            continue;
                        Rectangle rect = MergedRectangle(c, r);
                        PaintCell(g, c, r, rect, format);
                        g.DrawRectangle(gridPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                        if (Focused && active.Column == c && active.Row == r && editControl == null)
                        {
                            using (Pen activePen = new Pen(SystemColors.Highlight, 2))
                                g.DrawRectangle(activePen, rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
                        }
                    }
                }
                g.ResetClip();
                PaintHeaders(g, gridPen, format);
            }
        }

        private void PaintHeaders(Graphics g, Pen gridPen, StringFormat format)
        {
            Rectangle area = CellArea;
            format.Alignment = StringAlignment.Center;
            if (columnHeaderHeight > 0)
            {
                g.SetClip(new Rectangle(rowHeaderWidth, 0, area.Width, columnHeaderHeight));
                for (int c = topColumn, x = rowHeaderWidth; c < columns.Count && x < area.Right; x += ColumnWidth(c), c++)
                {
                    if (ColumnWidth(c) <= 0)
                        continue;
                    Rectangle rect = new Rectangle(x, 0, ColumnWidth(c), columnHeaderHeight);
                    g.FillRectangle(SystemBrushes.Control, rect);
                    g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    string caption = columns[c].Caption ?? (c + 1).ToString();
                    TextRenderer.DrawText(g, caption, Font, rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                g.ResetClip();
            }
            if (rowHeaderWidth > 0)
            {
                g.SetClip(new Rectangle(0, columnHeaderHeight, rowHeaderWidth, area.Height));
                for (int r = topRow, y = columnHeaderHeight; r < rows.Count && y < area.Bottom; y += RowHeight(r), r++)
                {
                    Rectangle rect = new Rectangle(0, y, rowHeaderWidth, RowHeight(r));
                    g.FillRectangle(SystemBrushes.Control, rect);
                    g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    TextRenderer.DrawText(g, (r + 1).ToString(), Font, rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                g.ResetClip();
            }
            if (rowHeaderWidth > 0 && columnHeaderHeight > 0)
            {
                g.FillRectangle(SystemBrushes.Control, 0, 0, rowHeaderWidth, columnHeaderHeight);
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, rowHeaderWidth - 1, columnHeaderHeight - 1);
            }
        }

        private bool IsCovered(int column, int row)
        {
            foreach (Range m in merges)
            {
                if (m.Contains(column, row) && (column != m.FirstColumn || row != m.FirstRow))
                    return true;
            }
            return false;
        }

        private Rectangle MergedRectangle(int column, int row)
        {
            foreach (Range m in merges)
            {
                if (m.FirstColumn == column && m.FirstRow == row)
                    return RangeToRectangle(m);
            }
            return new Rectangle(ColumnLeft(column), RowTop(row), ColumnWidth(column), RowHeight(row));
        }

        private void PaintCell(Graphics g, int column, int row, Rectangle rect, StringFormat format)
        {
            bool enabled = IsEnabled(column, row);
            Color back = BackColorOf(column, row);
            Color fore = enabled ? ForeColorOf(column, row) : SystemColors.GrayText;
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, rect);
            if (PatternOf(column, row) == PatternStyle.Checkered)
            {
                using (HatchBrush hatch = new HatchBrush(HatchStyle.Percent25, ForeColorOf(column, row), back))
                    g.FillRectangle(hatch, rect);
            }
            object value = GetData(column, row, false) == null ? null : GetData(column, row, false).Value;
            EditorBase editor = EditorOf(column, row);
            Rectangle inner = Rectangle.Inflate(rect, -2, -1);
            CustomEditor custom = editor as CustomEditor;
            if (custom != null)
            {
                custom.Paint(g, Rectangle.Inflate(rect, -1, -1), new CellPackage(value, back, ForeColorOf(column, row), Font));
                return;
            }
            CheckBoxEditor check = editor as CheckBoxEditor;
            if (check != null)
            {
                Rectangle box = new Rectangle(inner.X + 1, inner.Y + (inner.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, (IsChecked(value) ? ButtonState.Checked : ButtonState.Normal) | (enabled ? 0 : ButtonState.Inactive));
                if (!string.IsNullOrEmpty(check.Text))
                    DrawText(g, check.Text, fore, new Rectangle(box.Right + 3, inner.Y, inner.Right - box.Right - 3, inner.Height));
                return;
            }
            if (editor is ButtonEditor)
            {
                ControlPaint.DrawButton(g, Rectangle.Inflate(rect, -1, -1), enabled ? ButtonState.Normal : ButtonState.Inactive);
                if (value != null)
                    TextRenderer.DrawText(g, value.ToString(), Font, rect, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                return;
            }
            if (editor is ComboBoxEditor || editor is SuperiorComboEditor)
            {
                Rectangle glyph = new Rectangle(inner.Right - 14, inner.Y, 14, inner.Height);
                ControlPaint.DrawComboButton(g, glyph, enabled ? ButtonState.Flat : ButtonState.Inactive);
                object item = ItemAt(editor, value);
                DrawText(g, item == null ? string.Empty : item.ToString(), fore, new Rectangle(inner.X, inner.Y, inner.Width - 15, inner.Height));
                return;
            }
            LabelEditor label = editor as LabelEditor;
            string text = label != null && label.Text != null ? label.Text : value == null ? string.Empty : value.ToString();
            DrawText(g, text, fore, inner, editor is NumberEditor ? TextFormatFlags.Right : TextFormatFlags.Left);
        }

        private void DrawText(Graphics g, string text, Color color, Rectangle rect, TextFormatFlags align = TextFormatFlags.Left)
        {
            TextRenderer.DrawText(g, text, Font, rect, color, align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private static bool IsChecked(object value)
        {
            if (value is bool)
                return (bool)value;
            int number;
            return value != null && int.TryParse(value.ToString(), out number) && number != 0;
        }

        /// <summary>The item a combo cell's value (an index) names.</summary>
        private static object ItemAt(EditorBase editor, object value)
        {
            int index;
            if (value == null || !int.TryParse(value.ToString(), out index))
                return null;
            ComboBoxEditor combo = editor as ComboBoxEditor;
            if (combo != null)
                return index >= 0 && index < combo.Items.Count ? combo.Items[index] : null;
            SuperiorComboEditor superior = (SuperiorComboEditor)editor;
            return index >= 0 && index < superior.Items.Count ? superior.Items[index] : null;
        }

        // ---- User actions ----

        private void Notify(CellNotifyEvents name, Position position)
        {
            if (CellNotify != null)
                CellNotify(this, new CellNotifyEventArgs(name, position));
        }

        /// <summary>Stores a value the user entered and reports the change.</summary>
        private void UserSetValue(Position p, object value)
        {
            CellData d = GetData(p.Column, p.Row, true);
            if (d == null || Equals(d.Value, value))
                return;
            d.Value = value;
            Invalidate();
            Notify(CellNotifyEvents.ValueChanged, p);
            if (ValueChanged != null)
                ValueChanged(this, new ValueChangedEventArgs(p));
        }

        /// <summary>Makes a cell active when it may be, and reports the move (always when forced).</summary>
        private bool Activate(Position p, bool force)
        {
            if (p.Row < 0 || p.Row >= rows.Count || p.Column < 0 || p.Column >= columns.Count || !CanActivate(p.Column, p.Row))
                return false;
            bool moved = p.Column != active.Column || p.Row != active.Row;
            active = p;
            ScrollIntoView(p);
            Invalidate();
            if (moved || force)
            {
                Notify(CellNotifyEvents.ActiveCellMoved, p);
                if (EnteredCell != null)
                    EnteredCell(this, EventArgs.Empty);
            }
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Position p;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out p))
                return;
            EndEditing(true);
            bool wasActive = p.Column == active.Column && p.Row == active.Row;
            EditorBase editor = EditorOf(p.Column, p.Row);
            bool enabled = IsEnabled(p.Column, p.Row);
            if (editor is CheckBoxEditor && enabled && CanActivate(p.Column, p.Row))
            {
                // The cell becomes active before the value flips, and the move is reported after it,
                // so handlers of either read the clicked cell in its new state.
                active = p;
                Toggle(p);
                Activate(p, true);
                return;
            }
            if (!Activate(p, false))
                return;
            if (!enabled)
                return;
            if (editor is ButtonEditor)
                Notify(CellNotifyEvents.Click, p);
            else if (editor is ComboBoxEditor || editor is SuperiorComboEditor || wasActive)
                BeginEditing(null);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Position p;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out p) || !CanActivate(p.Column, p.Row))
                return;
            Notify(CellNotifyEvents.DoubleClick, p);
            if (EditorOf(p.Column, p.Row) is LabelEditor && IsEnabled(p.Column, p.Row))
                Notify(CellNotifyEvents.PickerSpawning, p);
            else if (editControl == null && p.Column == active.Column && p.Row == active.Row)
                BeginEditing(null);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetTop(topColumn, topRow - Math.Sign(e.Delta) * 3);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            EndEditing(true);
            base.OnLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        private void Toggle(Position p)
        {
            object value = GetData(p.Column, p.Row, false) == null ? null : GetData(p.Column, p.Row, false).Value;
            object next = IsChecked(value) ? 0 : 1;
            CellData d = GetData(p.Column, p.Row, true);
            d.Value = next;
            Invalidate();
            Notify(CellNotifyEvents.CheckedChanged, p);
            Notify(CellNotifyEvents.ValueChanged, p);
            if (ValueChanged != null)
                ValueChanged(this, new ValueChangedEventArgs(p));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Return:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || active.Row < 0)
                return;
            e.Handled = true;
            switch (e.KeyData)
            {
                case Keys.Up: MoveBy(0, -1); break;
                case Keys.Down: MoveBy(0, 1); break;
                case Keys.Left: MoveBy(-1, 0); break;
                case Keys.Right: MoveBy(1, 0); break;
                case Keys.F2: BeginEditing(null); break;
                case Keys.F4:
                    if (EditorOf(active.Column, active.Row) is LabelEditor)
                        Notify(CellNotifyEvents.PickerSpawning, active);
                    else
                        BeginEditing(null);
                    break;
                case Keys.Space:
                    if (EditorOf(active.Column, active.Row) is CheckBoxEditor && IsEnabled(active.Column, active.Row))
                        Toggle(active);
                    else if (EditorOf(active.Column, active.Row) is ButtonEditor && IsEnabled(active.Column, active.Row))
                        Notify(CellNotifyEvents.Click, active);
                    else
                        e.Handled = false;
                    break;
                case Keys.Control | Keys.C: Clip(ClippingAction.Copy); break;
                case Keys.Control | Keys.X: Clip(ClippingAction.Cut); break;
                case Keys.Control | Keys.V: Clip(ClippingAction.Paste); break;
                case Keys.Delete: Clip(ClippingAction.Delete); break;
                default:
                    if ((e.KeyData & Keys.KeyCode) == Keys.Return)
                        RunShortcut(e.KeyData);
                    else
                        e.Handled = false;
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && e.KeyChar != ' ' && active.Row >= 0 && editControl == null)
            {
                e.Handled = true;
                BeginEditing(e.KeyChar.ToString());
            }
        }

        private void MoveBy(int columns, int rows)
        {
            EndEditing(true);
            int column = active.Column, row = active.Row;
            for (int step = 0; step < Math.Max(this.columns.Count, this.rows.Count); step++)
            {
                column += columns;
                row += rows;
                if (column < 0 || row < 0 || column >= this.columns.Count || row >= this.rows.Count)
                    return;
                if (ColumnWidth(column) > 0 && Activate(new Position(column, row), false))
                    return;
            }
        }

        /// <summary>The next shown cell to the right, then on the next row.</summary>
        private void MoveNext()
        {
            int column = active.Column, row = active.Row;
            while (true)
            {
                column++;
                if (column >= columns.Count)
                {
                    column = 0;
                    row++;
                }
                if (row >= rows.Count)
                    return;
                if (ColumnWidth(column) > 0 && Activate(new Position(column, row), false))
                    return;
            }
        }

        /// <summary>
        /// Runs the key's shortcut actions: ActivateNextCell moves right, LeaveEditMode only ends editing, and an
        /// action made with Key.RowNext moves down. Without actions the key ends editing and moves down.
        /// </summary>
        private void RunShortcut(Keys key)
        {
            KeyAction[] actions;
            shortCuts.Map.TryGetValue(key, out actions);
            EndEditing(true);
            if (actions == null || actions.Length == 0)
            {
                MoveBy(0, 1);
                return;
            }
            foreach (KeyAction action in actions)
            {
                if (action == null)
                    continue;
                if (action.Code == KeyAction.ActivateNextCell.Code)
                    MoveNext();
                else if (action.Code < 0 && action.Key == Key.RowNext)
                    MoveBy(0, 1);
                if (action.Runner != null)
                    action.Runner(this);
            }
        }

        private void Clip(ClippingAction action)
        {
            if (!AllowClipboard)
                return;
            ClippingDataEventArgs args = new ClippingDataEventArgs(action);
            if (ClippingData != null)
                ClippingData(this, args);
            if (args.Cancel)
                return;
            EditorBase editor = EditorOf(active.Column, active.Row);
            bool textCell = editor == null || editor is NumberEditor;
            object value = GetData(active.Column, active.Row, false) == null ? null : GetData(active.Column, active.Row, false).Value;
            if ((action == ClippingAction.Copy || action == ClippingAction.Cut) && value != null)
                Clipboard.SetText(value.ToString());
            if (!textCell || !IsEnabled(active.Column, active.Row))
                return;
            if (action == ClippingAction.Cut || action == ClippingAction.Delete)
                UserSetValue(active, null);
            else if (action == ClippingAction.Paste && Clipboard.ContainsText())
                CommitText(active, editor, Clipboard.GetText());
        }

        // ---- In-place editing ----

        private sealed class EditBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                Keys code = keyData & Keys.KeyCode;
                return code == Keys.Return || code == Keys.Escape || code == Keys.Tab || base.IsInputKey(keyData);
            }
        }

        private sealed class EditCombo : ComboBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                Keys code = keyData & Keys.KeyCode;
                return code == Keys.Return || code == Keys.Escape || base.IsInputKey(keyData);
            }
        }

        /// <summary>Opens a text box (text and number cells) or a list (combo cells) over the active cell.</summary>
        private void BeginEditing(string typed)
        {
            Position p = active;
            if (editControl != null || p.Row < 0 || p.Row >= rows.Count || !IsEnabled(p.Column, p.Row))
                return;
            EditorBase editor = EditorOf(p.Column, p.Row);
            bool combo = editor is ComboBoxEditor || editor is SuperiorComboEditor;
            if (!(editor == null || editor is NumberEditor || combo) || editor is NumberEditor && ((NumberEditor)editor).ReadOnly)
                return;
            Notify(CellNotifyEvents.BeforeEdit, p);
            if (EnterEdit != null)
                EnterEdit(this, new EnterEditEventArgs());
            if (p.Column != active.Column || p.Row != active.Row || p.Row >= rows.Count)
                return;
            object value = GetData(p.Column, p.Row, false) == null ? null : GetData(p.Column, p.Row, false).Value;
            Rectangle rect = RangeToRectangle(new Range(p.Column, p.Row, p.Column, p.Row));
            Control control;
            if (combo)
            {
                EditCombo list = new EditCombo { DropDownStyle = ComboBoxStyle.DropDownList, Font = Font };
                ComboBoxEditor plain = editor as ComboBoxEditor;
                IEnumerable<object> items = plain != null ? (IEnumerable<object>)plain.Items : ((SuperiorComboEditor)editor).Items.ConvertAll(i => (object)i);
                foreach (object item in items)
                    list.Items.Add(item == null ? string.Empty : item.ToString());
                int index;
                if (value != null && int.TryParse(value.ToString(), out index) && index < list.Items.Count)
                    list.SelectedIndex = index;
                list.SelectionChangeCommitted += delegate { BeginInvoke(new MethodInvoker(delegate { EndEditing(true); })); };
                list.KeyDown += OnEditKeyDown;
                control = list;
            }
            else
            {
                EditBox box = new EditBox { BorderStyle = BorderStyle.None, Font = Font, Text = typed ?? (value == null ? string.Empty : value.ToString()) };
                if (editor is NumberEditor)
                    box.TextAlign = HorizontalAlignment.Right;
                box.KeyDown += OnEditKeyDown;
                control = box;
            }
            editPosition = p;
            editControl = control;
            control.Bounds = combo ? rect : Rectangle.Inflate(rect, -2, -2);
            Controls.Add(control);
            control.Focus();
            TextBox text = control as TextBox;
            if (text != null)
            {
                if (typed == null && HighlightEditText)
                    text.SelectAll();
                else
                    text.Select(text.TextLength, 0);
            }
            else
            {
                ((ComboBox)control).DroppedDown = true;
            }
            Invalidate();
        }

        private void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            Keys code = e.KeyCode;
            if (code == Keys.Escape)
            {
                e.Handled = true;
                EndEditing(false);
            }
            else if (code == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                RunShortcut(e.KeyData);
            }
            else if (code == Keys.Tab)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                EndEditing(true);
                MoveNext();
            }
            else if (sender is TextBox && (code == Keys.Up || code == Keys.Down))
            {
                e.Handled = true;
                MoveBy(0, code == Keys.Up ? -1 : 1);
            }
        }

        /// <summary>Closes the in-place editor, storing its value when commit is true.</summary>
        private void EndEditing(bool commit)
        {
            Control control = editControl;
            if (control == null)
                return;
            editControl = null;
            Position p = editPosition;
            if (commit && p.Row < rows.Count)
            {
                Notify(CellNotifyEvents.ValidateEdit, p);
                EditorBase editor = EditorOf(p.Column, p.Row);
                ComboBox list = control as ComboBox;
                if (list != null)
                {
                    SuperiorComboEditor superior = editor as SuperiorComboEditor;
                    int index = list.SelectedIndex;
                    if (index >= 0 && (superior == null || superior.Items[index].Enabled))
                        UserSetValue(p, index);
                }
                else
                {
                    CommitText(p, editor, control.Text);
                }
            }
            bool focused = control.ContainsFocus;
            Controls.Remove(control);
            control.Dispose();
            if (focused)
                Focus();
            if (LeaveEdit != null)
                LeaveEdit(this, new LeaveEditEventArgs());
            Invalidate();
        }

        /// <summary>Stores typed text: as a decimal within the editor's limits for number cells, else as a string.</summary>
        private void CommitText(Position p, EditorBase editor, string text)
        {
            NumberEditor number = editor as NumberEditor;
            if (number == null)
            {
                UserSetValue(p, text);
                return;
            }
            if (text.Trim().Length == 0)
            {
                UserSetValue(p, null);
                return;
            }
            decimal value;
            if (!decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out value))
                return;
            UserSetValue(p, Math.Max(number.MinValue, Math.Min(number.MaxValue, value)));
        }
    }
}
