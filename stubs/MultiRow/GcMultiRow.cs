// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// The grid control: rows built from a template, painting, zoom, scrolling, editing and cell events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>
    /// A grid that repeats its Template's row section RowCount times under the column header
    /// sections. It paints every cell itself, scaled by ZoomFactor, scrolls horizontally and
    /// vertically (raising Scroll also when code scrolls), edits cells in a hosted control and
    /// raises the cell events for the user's clicks and edits.
    /// </summary>
    public class GcMultiRow : Control
    {
        private Template template;
        // The template row as this grid sizes it; new rows are copies of it.
        private Row rowPrototype = new Row();
        private readonly List<Row> rows = new List<Row>();
        private readonly ColumnHeaderSectionCollection columnHeaders = new ColumnHeaderSectionCollection();
        private readonly ColumnFooterSectionCollection columnFooters = new ColumnFooterSectionCollection();
        private CellStyle defaultCellStyle = new CellStyle();
        private float zoomFactor = 1f;
        private int layoutWidth;
        private int horizontalOffset;
        private int verticalOffset;
        private readonly HScrollBar horizontalBar = new HScrollBar();
        private readonly VScrollBar verticalBar = new VScrollBar();
        private bool settingBars;
        private ScrollBars scrollBars = ScrollBars.Both;
        private Cell currentCell;
        private CellPosition firstDisplayedCellPosition;
        private Control editingControl;
        private Cell editingCell;
        private int editingRow;
        private Font editingFont;
        private bool initializingEdit;
        private bool resizing;
        private bool pendingChange;
        private bool editorDirty;

        public GcMultiRow()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            horizontalBar.Dock = DockStyle.Bottom;
            horizontalBar.Visible = false;
            horizontalBar.ValueChanged += delegate { if (!settingBars) SetOffsets(horizontalBar.Value, verticalOffset); };
            verticalBar.Dock = DockStyle.Right;
            verticalBar.Visible = false;
            verticalBar.ValueChanged += delegate { if (!settingBars) SetOffsets(horizontalOffset, verticalBar.Value); };
            Controls.Add(verticalBar);
            Controls.Add(horizontalBar);
        }

        public event EventHandler ZoomFactorChanged;
        public event EventHandler<CellEventArgs> CellClick;
        public event EventHandler<CellEventArgs> CellContentClick;
        public event EventHandler<CellEditedFormattedValueChangedEventArgs> CellEditedFormattedValueChanged;
        public event EventHandler<CellEndEditEventArgs> CellEndEdit;
        public event EventHandler<CellEventArgs> CellValidated;
        /// <summary>Raised whenever a scroll offset changes, by the user or by code; values in zoomed pixels.</summary>
        public event ScrollEventHandler Scroll;

        public EditMode EditMode { get; set; }
        public Line CurrentCellBorderLine { get; set; }
        public bool AllowAutoExtend { get; set; }
        public bool AllowCellContentFloat { get; set; }
        public bool AllowClipboard { get; set; }
        public bool AllowMouseWheelAutoScrolling { get; set; }
        public bool AllowUserToAddRows { get; set; }
        public bool AllowUserToDeleteRows { get; set; }
        public bool AllowUserToResize { get; set; }
        public bool AllowUserToReverseSelect { get; set; }
        public bool AllowUserToShiftSelect { get; set; }
        public bool AllowUserToZoom { get; set; } = true;
        public bool ShowCellToolTips { get; set; }
        public bool ShowEditingIcon { get; set; }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; UpdateLayout(); }
        }

        /// <summary>Setting a template rebuilds the rows and header/footer sections from copies of its cells.</summary>
        public Template Template
        {
            get { return template; }
            set
            {
                EndEdit(true);
                int count = rows.Count;
                SetRowCount(0);
                DropSections();
                template = value;
                if (template != null)
                {
                    foreach (ColumnHeaderSection header in template.ColumnHeaders)
                    {
                        ColumnHeaderSection copy = (ColumnHeaderSection)header.CloneSection();
                        copy.grid = this;
                        columnHeaders.Add(copy);
                    }
                    foreach (ColumnFooterSection footer in template.ColumnFooters)
                    {
                        ColumnFooterSection copy = (ColumnFooterSection)footer.CloneSection();
                        copy.grid = this;
                        columnFooters.Add(copy);
                    }
                    layoutWidth = template.Width;
                }
                DisposeSection(rowPrototype);
                rowPrototype = template != null ? (Row)template.Row.CloneSection() : new Row();
                SetRowCount(count);
                SetOffsets(0, 0);
            }
        }

        public int RowCount
        {
            get { return rows.Count; }
            set { EndEdit(true); SetRowCount(value); }
        }

        public IReadOnlyList<Row> Rows
        {
            get { return rows; }
        }

        public ColumnHeaderSectionCollection ColumnHeaders
        {
            get { return columnHeaders; }
        }

        /// <summary>The cell named cellName in row rowIndex.</summary>
        public Cell this[int rowIndex, string cellName]
        {
            get
            {
                Cell cell = FindCell(rowIndex, cellName);
                if (cell == null)
                {
                    throw new ArgumentException("No cell named '" + cellName + "' in row " + rowIndex + ".", "cellName");
                }
                return cell;
            }
        }

        public Cell this[int rowIndex, int cellIndex]
        {
            get { return rows[rowIndex].Cells[cellIndex]; }
        }

        public void SetValue(int rowIndex, int cellIndex, object value)
        {
            this[rowIndex, cellIndex].Value = value;
        }

        public void SetValue(int rowIndex, string cellName, object value)
        {
            this[rowIndex, cellName].Value = value;
        }

        /// <summary>Stable ascending reorder of the rows (cells and Tag move together) by the values in cell cellIndex.</summary>
        public void Sort(int cellIndex)
        {
            EndEdit(true);
            List<Row> sorted = new List<Row>(rows);
            Comparison<Row> compare = (a, b) => CompareValues(a.Cells[cellIndex].Value, b.Cells[cellIndex].Value);
            // Insertion sort keeps equal rows in their order.
            for (int i = 1; i < sorted.Count; i++)
            {
                Row row = sorted[i];
                int j = i - 1;
                while (j >= 0 && compare(sorted[j], row) > 0)
                {
                    sorted[j + 1] = sorted[j];
                    j--;
                }
                sorted[j + 1] = row;
            }
            rows.Clear();
            rows.AddRange(sorted);
            Invalidate();
        }

        /// <summary>The grid-wide default style; never null.</summary>
        public CellStyle DefaultCellStyle
        {
            get { return defaultCellStyle; }
            set { defaultCellStyle = value ?? new CellStyle(); Invalidate(); }
        }

        public float ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                if (value <= 0f || value == zoomFactor)
                {
                    return;
                }
                EndEdit(true);
                zoomFactor = value;
                UpdateLayout();
                Invalidate();
                ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The control editing the current cell, or null.</summary>
        public Control EditingControl
        {
            get { return editingControl; }
        }

        /// <summary>Scrolls so that the named cell's left edge and its row's top come first in view.</summary>
        public CellPosition FirstDisplayedCellPosition
        {
            get { return firstDisplayedCellPosition; }
            set
            {
                firstDisplayedCellPosition = value;
                Cell cell = FindCell(value.RowIndex, value.CellName);
                if (cell == null)
                {
                    return;
                }
                EndEdit(true);
                int rowTop = (int)Math.Round(value.RowIndex * RowHeight * zoomFactor);
                SetOffsets((int)Math.Round(cell.Left * zoomFactor), rowTop);
            }
        }

        /// <summary>Makes the named cell the current cell.</summary>
        public CellPosition CurrentCellPosition
        {
            set
            {
                EndEdit(true);
                currentCell = FindCell(value.RowIndex, value.CellName);
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The editor goes with the child controls; no edit events while disposing.
                editingControl = null;
                editingCell = null;
                SetRowCount(0);
                DropSections();
            }
            base.Dispose(disposing);
        }

        // ---- model ----

        private int RowHeight
        {
            get { return rowPrototype.Height; }
        }

        private int HeaderHeight
        {
            get
            {
                int height = 0;
                foreach (ColumnHeaderSection header in columnHeaders)
                {
                    height += header.Height;
                }
                return height;
            }
        }

        private int FooterHeight
        {
            get
            {
                int height = 0;
                foreach (ColumnFooterSection footer in columnFooters)
                {
                    height += footer.Height;
                }
                return height;
            }
        }

        private void SetRowCount(int count)
        {
            while (rows.Count > count)
            {
                Row row = rows[rows.Count - 1];
                rows.RemoveAt(rows.Count - 1);
                if (currentCell != null && currentCell.section == row)
                {
                    currentCell = null;
                }
                DisposeSection(row);
            }
            while (rows.Count < count)
            {
                Row row = (Row)rowPrototype.CloneSection();
                row.grid = this;
                rows.Add(row);
            }
            UpdateLayout();
            Invalidate();
        }

        private void DropSections()
        {
            foreach (ColumnHeaderSection header in columnHeaders)
            {
                DisposeSection(header);
            }
            foreach (ColumnFooterSection footer in columnFooters)
            {
                DisposeSection(footer);
            }
            columnHeaders.Clear();
            columnFooters.Clear();
        }

        private static void DisposeSection(Section section)
        {
            section.grid = null;
            foreach (Cell cell in section.Cells)
            {
                cell.Dispose();
            }
        }

        private Cell FindCell(int rowIndex, string cellName)
        {
            if (rowIndex < 0 || rowIndex >= rows.Count)
            {
                return null;
            }
            foreach (Cell cell in rows[rowIndex].Cells)
            {
                if (cell.Name == cellName)
                {
                    return cell;
                }
            }
            return null;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            IComparable comparable = a as IComparable;
            if (comparable != null && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Resizes the cell's column in every header and row section (same cell index).</summary>
        internal void ResizeColumn(Cell cell, int delta)
        {
            int before = cell.Width;
            List<Section> sections = new List<Section>();
            if (cell.section is ColumnFooterSection)
            {
                sections.Add(cell.section);
            }
            else
            {
                sections.AddRange(columnHeaders);
                sections.Add(rowPrototype);
                sections.AddRange(rows);
            }
            resizing = true;
            try
            {
                foreach (Section section in sections)
                {
                    section.ResizeCell(cell.index, delta);
                }
            }
            finally
            {
                resizing = false;
            }
            layoutWidth += cell.Width - before;
            UpdateLayout();
            Invalidate();
        }

        internal void OnCellChanged(bool layout)
        {
            if (resizing)
            {
                return;
            }
            if (layout)
            {
                UpdateLayout();
            }
            Invalidate();
        }

        // ---- geometry ----

        // Width of the content in unzoomed pixels.
        private int ContentWidth
        {
            get
            {
                int width = layoutWidth;
                List<Section> sections = new List<Section>(columnHeaders);
                sections.AddRange(columnFooters);
                if (rows.Count > 0)
                {
                    sections.Add(rows[0]);
                }
                foreach (Section section in sections)
                {
                    foreach (Cell cell in section.Cells)
                    {
                        if (cell.Visible)
                        {
                            width = Math.Max(width, cell.Left + cell.Width);
                        }
                    }
                }
                return width;
            }
        }

        private Rectangle Viewport
        {
            get
            {
                Rectangle client = ClientRectangle;
                if (verticalBar.Visible)
                {
                    client.Width -= verticalBar.Width;
                }
                if (horizontalBar.Visible)
                {
                    client.Height -= horizontalBar.Height;
                }
                return client;
            }
        }

        private int MaxHorizontalOffset
        {
            get { return Math.Max(0, (int)Math.Ceiling(ContentWidth * zoomFactor) - Viewport.Width); }
        }

        private int MaxVerticalOffset
        {
            get
            {
                int rowsArea = Viewport.Height - (int)((HeaderHeight + FooterHeight) * zoomFactor);
                return Math.Max(0, (int)Math.Ceiling(rows.Count * RowHeight * zoomFactor) - rowsArea);
            }
        }

        /// <summary>Shows or hides the scroll bars for the content size and keeps the offsets in range.</summary>
        private void UpdateLayout()
        {
            if (IsDisposed)
            {
                return;
            }
            Size client = ClientSize;
            int contentWidth = (int)Math.Ceiling(ContentWidth * zoomFactor);
            int contentHeight = (int)Math.Ceiling((HeaderHeight + FooterHeight + rows.Count * RowHeight) * zoomFactor);
            bool horizontal = (scrollBars & ScrollBars.Horizontal) != 0 && contentWidth > client.Width;
            bool vertical = (scrollBars & ScrollBars.Vertical) != 0
                && contentHeight > client.Height - (horizontal ? horizontalBar.Height : 0);
            horizontal = (scrollBars & ScrollBars.Horizontal) != 0
                && contentWidth > client.Width - (vertical ? verticalBar.Width : 0);
            settingBars = true;
            try
            {
                horizontalBar.Visible = horizontal;
                verticalBar.Visible = vertical;
            }
            finally
            {
                settingBars = false;
            }
            SetOffsets(horizontalOffset, verticalOffset);
        }

        /// <summary>Moves the view; raises Scroll for each offset that changes.</summary>
        private void SetOffsets(int horizontal, int vertical)
        {
            horizontal = Math.Max(0, Math.Min(horizontal, MaxHorizontalOffset));
            vertical = Math.Max(0, Math.Min(vertical, MaxVerticalOffset));
            int oldHorizontal = horizontalOffset;
            int oldVertical = verticalOffset;
            if (editingControl != null && (horizontal != oldHorizontal || vertical != oldVertical))
            {
                EndEdit(true);
            }
            horizontalOffset = horizontal;
            verticalOffset = vertical;
            settingBars = true;
            try
            {
                SetBar(horizontalBar, horizontal, MaxHorizontalOffset, Viewport.Width);
                SetBar(verticalBar, vertical, MaxVerticalOffset, Viewport.Height);
            }
            finally
            {
                settingBars = false;
            }
            if (horizontal != oldHorizontal)
            {
                Invalidate();
                Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, oldHorizontal, horizontal, ScrollOrientation.HorizontalScroll));
            }
            if (vertical != oldVertical)
            {
                Invalidate();
                Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, oldVertical, vertical, ScrollOrientation.VerticalScroll));
            }
        }

        private static void SetBar(ScrollBar bar, int value, int max, int page)
        {
            page = Math.Max(1, page);
            bar.Minimum = 0;
            bar.LargeChange = page;
            bar.SmallChange = Math.Max(1, page / 10);
            bar.Maximum = max + page - 1;
            bar.Value = value;
        }

        // Top of a section on screen, in zoomed pixels (rows include the vertical offset).
        private int SectionTop(Section section, out int rowIndex)
        {
            rowIndex = 0;
            int top = 0;
            foreach (ColumnHeaderSection header in columnHeaders)
            {
                if (header == section)
                {
                    return (int)Math.Round(top * zoomFactor);
                }
                top += header.Height;
                rowIndex++;
            }
            Row row = section as Row;
            if (row != null)
            {
                rowIndex = rows.IndexOf(row);
                return (int)Math.Round((HeaderHeight + rowIndex * RowHeight) * zoomFactor) - verticalOffset;
            }
            rowIndex = 0;
            top = Viewport.Height - (int)Math.Round(FooterHeight * zoomFactor);
            foreach (ColumnFooterSection footer in columnFooters)
            {
                if (footer == section)
                {
                    return top;
                }
                top += (int)Math.Round(footer.Height * zoomFactor);
                rowIndex++;
            }
            return 0;
        }

        private Rectangle CellBounds(Cell cell, int sectionTop)
        {
            int left = (int)Math.Round(cell.Left * zoomFactor) - horizontalOffset;
            int top = sectionTop + (int)Math.Round(cell.Top * zoomFactor);
            int right = (int)Math.Round((cell.Left + cell.Width) * zoomFactor) - horizontalOffset;
            int bottom = sectionTop + (int)Math.Round((cell.Top + cell.Size.Height) * zoomFactor);
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        internal bool IsDisplayed(Cell cell)
        {
            if (!cell.Visible || cell.section == null)
            {
                return false;
            }
            int rowIndex;
            Rectangle bounds = CellBounds(cell, SectionTop(cell.section, out rowIndex));
            Rectangle view = Viewport;
            // One pixel of rounding is allowed at the right edge.
            return bounds.Left >= view.Left && bounds.Right <= view.Right + 1
                && bounds.Bottom > view.Top && bounds.Top < view.Bottom;
        }

        private Font ZoomedFont(Font font)
        {
            return zoomFactor == 1f ? font : new Font(font.FontFamily, font.Size * zoomFactor, font.Style, font.Unit, font.GdiCharSet);
        }

        // ---- painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Rectangle view = Viewport;
            int headerHeight = (int)Math.Round(HeaderHeight * zoomFactor);
            int footerHeight = (int)Math.Round(FooterHeight * zoomFactor);
            int rowHeight = (int)Math.Round(RowHeight * zoomFactor);
            int rowIndex;
            g.SetClip(Rectangle.FromLTRB(view.Left, view.Top + headerHeight, view.Right, view.Bottom - footerHeight));
            int rowsHeight = HeaderHeight;
            for (int i = 0; i < rows.Count; i++)
            {
                int top = (int)Math.Round((rowsHeight + i * RowHeight) * zoomFactor) - verticalOffset;
                if (top + rowHeight < headerHeight)
                {
                    continue;
                }
                if (top > view.Bottom)
                {
                    break;
                }
                PaintSection(g, rows[i], top, rowHeight, e.ClipRectangle);
            }
            g.SetClip(view);
            foreach (ColumnHeaderSection header in columnHeaders)
            {
                PaintSection(g, header, SectionTop(header, out rowIndex), (int)Math.Round(header.Height * zoomFactor), e.ClipRectangle);
            }
            foreach (ColumnFooterSection footer in columnFooters)
            {
                PaintSection(g, footer, SectionTop(footer, out rowIndex), (int)Math.Round(footer.Height * zoomFactor), e.ClipRectangle);
            }
            g.ResetClip();
            base.OnPaint(e);
        }

        private void PaintSection(Graphics g, Section section, int top, int height, Rectangle clip)
        {
            if (!section.BackColor.IsEmpty)
            {
                int width = (int)Math.Ceiling(ContentWidth * zoomFactor);
                using (Brush brush = new SolidBrush(section.BackColor))
                {
                    g.FillRectangle(brush, -horizontalOffset, top, width, height);
                }
            }
            foreach (Cell cell in section.Cells)
            {
                if (!cell.Visible || cell.Width <= 0)
                {
                    continue;
                }
                Rectangle bounds = CellBounds(cell, top);
                if (bounds.Width <= 0 || bounds.Height <= 0 || !bounds.IntersectsWith(clip))
                {
                    continue;
                }
                PaintCell(g, cell, bounds);
            }
        }

        private void PaintCell(Graphics g, Cell cell, Rectangle bounds)
        {
            CellStyle style = cell.InheritedStyle;
            bool selected = cell == currentCell;
            Color back = style.BackColor.IsEmpty ? cell.DefaultBackColor : style.BackColor;
            Color fore = style.ForeColor.IsEmpty ? ForeColor : style.ForeColor;
            if (selected)
            {
                back = style.SelectionBackColor.IsEmpty ? SystemColors.Highlight : style.SelectionBackColor;
                fore = style.SelectionForeColor.IsEmpty ? SystemColors.HighlightText : style.SelectionForeColor;
            }
            if (!back.IsEmpty)
            {
                using (Brush brush = new SolidBrush(back))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            Font font = ZoomedFont(style.Font);
            try
            {
                CellPaintingEventArgs args = new CellPaintingEventArgs(g, bounds);
                args.Font = font;
                args.ForeColor = fore;
                GraphicsStateSave(g, bounds, () => cell.Paint(args));
            }
            finally
            {
                if (font != style.Font)
                {
                    font.Dispose();
                }
            }
            PaintBorder(g, cell, style.Border, bounds);
            if (selected && Focused && editingControl == null
                && (CurrentCellBorderLine == null || CurrentCellBorderLine.Style != LineStyle.None))
            {
                ControlPaint.DrawFocusRectangle(g, bounds);
            }
        }

        // Runs a cell's painting clipped to its bounds and restores the graphics afterwards.
        private static void GraphicsStateSave(Graphics g, Rectangle bounds, Action paint)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            try
            {
                g.SetClip(bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                paint();
            }
            finally
            {
                g.Restore(state);
            }
        }

        private static void PaintBorder(Graphics g, Cell cell, Border border, Rectangle bounds)
        {
            if (border == null)
            {
                cell.PaintDefaultBorder(g, bounds);
                return;
            }
            ThreeDBorder threeD = border as ThreeDBorder;
            if (threeD == null)
            {
                return;
            }
            switch (threeD.ThreeDEffect)
            {
            case ThreeDEffect.Raised:
                ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
                break;
            case ThreeDEffect.Lowered:
                ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.SunkenOuter);
                break;
            default:
                using (Pen pen = new Pen(SystemColors.ControlDark))
                {
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
                break;
            }
        }

        // ---- user input ----

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            EndEdit(true);
            if (!Focused)
            {
                Focus();
            }
            Section section;
            int rowIndex;
            Point point;
            Cell cell = HitTest(e.Location, out section, out rowIndex, out point);
            if (cell == null || !cell.Enabled)
            {
                return;
            }
            CellScope scope = section is ColumnHeaderSection ? CellScope.ColumnHeader
                : section is ColumnFooterSection ? CellScope.ColumnFooter : CellScope.Row;
            CellClick?.Invoke(this, new CellEventArgs(rowIndex, cell.index, cell.Name, scope));
            if (scope != CellScope.Row)
            {
                return;
            }
            // Cells the user works with become current; labels and headers do not.
            if (cell.Selectable && (cell.EditType != null || cell is CheckBoxCell || cell is ButtonCell || cell is RadioGroupCell))
            {
                currentCell = cell;
                Invalidate();
            }
            cell.OnUserClick(this, rowIndex, point);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int steps = e.Delta / 120;
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (AllowUserToZoom && steps != 0)
                {
                    ZoomFactor = Math.Max(0.1f, Math.Min(4f, (float)Math.Round(zoomFactor + steps * 0.1f, 1)));
                }
                return;
            }
            int step = Math.Max(1, (int)Math.Round(RowHeight * zoomFactor)) * 3;
            SetOffsets(horizontalOffset, verticalOffset - steps * step);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Space || keyData == Keys.F2 || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (currentCell == null || !(currentCell.section is Row))
            {
                return;
            }
            int rowIndex = rows.IndexOf((Row)currentCell.section);
            if (e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Enter && currentCell.EditType != null))
            {
                currentCell.OnUserClick(this, rowIndex, Point.Empty);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Space && (currentCell is CheckBoxCell || currentCell is ButtonCell))
            {
                currentCell.OnUserClick(this, rowIndex, Point.Empty);
                e.Handled = true;
            }
        }

        /// <summary>The topmost visible cell under point; also its section, row index and the point in cell units.</summary>
        private Cell HitTest(Point location, out Section section, out int rowIndex, out Point point)
        {
            section = null;
            rowIndex = -1;
            point = Point.Empty;
            Rectangle view = Viewport;
            if (!view.Contains(location))
            {
                return null;
            }
            List<Section> candidates = new List<Section>();
            int headerHeight = (int)Math.Round(HeaderHeight * zoomFactor);
            int footerTop = view.Bottom - (int)Math.Round(FooterHeight * zoomFactor);
            if (location.Y < headerHeight)
            {
                candidates.AddRange(columnHeaders);
            }
            else if (location.Y >= footerTop)
            {
                candidates.AddRange(columnFooters);
            }
            else if (RowHeight > 0)
            {
                int index = (int)((location.Y - headerHeight + verticalOffset) / (RowHeight * zoomFactor));
                if (index >= 0 && index < rows.Count)
                {
                    candidates.Add(rows[index]);
                }
            }
            foreach (Section candidate in candidates)
            {
                int sectionRow;
                int top = SectionTop(candidate, out sectionRow);
                for (int i = candidate.Cells.Count - 1; i >= 0; i--)
                {
                    Cell cell = candidate.Cells[i];
                    if (!cell.Visible || cell.Width <= 0)
                    {
                        continue;
                    }
                    Rectangle bounds = CellBounds(cell, top);
                    if (bounds.Contains(location))
                    {
                        section = candidate;
                        rowIndex = sectionRow;
                        point = new Point((int)((location.X - bounds.Left) / zoomFactor), (int)((location.Y - bounds.Top) / zoomFactor));
                        return cell;
                    }
                }
            }
            return null;
        }

        // ---- cell actions ----

        internal void RaiseCellContentClick(Cell cell, int rowIndex)
        {
            CellContentClick?.Invoke(this, new CellEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
        }

        /// <summary>A value chosen by one click (check box, radio group): stored at once, with the edit events.</summary>
        internal void CommitUserValue(Cell cell, int rowIndex, object value)
        {
            cell.Value = value;
            CellEditedFormattedValueChanged?.Invoke(this, new CellEditedFormattedValueChangedEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
            RaiseCellContentClick(cell, rowIndex);
            CellEndEdit?.Invoke(this, new CellEndEditEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
            CellValidated?.Invoke(this, new CellEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
        }

        internal bool IsEditing(Cell cell)
        {
            return editingControl != null && editingCell == cell;
        }

        /// <summary>Places a new cell.EditType control over the cell and lets the cell initialize it.</summary>
        internal void BeginEdit(Cell cell, int rowIndex)
        {
            EndEdit(true);
            if (cell.EditType == null || cell.ReadOnly || !cell.Enabled || !cell.Visible)
            {
                return;
            }
            int sectionRow;
            Rectangle bounds = CellBounds(cell, SectionTop(cell.section, out sectionRow));
            Control editor = (Control)Activator.CreateInstance(cell.EditType);
            Font font = cell.InheritedStyle.Font;
            editingFont = ZoomedFont(font);
            editor.Font = editingFont;
            if (editingFont == font)
            {
                editingFont = null;
            }
            editor.Bounds = bounds;
            editingControl = editor;
            editingCell = cell;
            editingRow = rowIndex;
            pendingChange = false;
            editorDirty = false;
            Controls.Add(editor);
            editor.BringToFront();
            initializingEdit = true;
            try
            {
                cell.BeginEditing(rowIndex, cell.Value, cell.InheritedStyle);
            }
            finally
            {
                initializingEdit = false;
            }
            ComboBox combo = editor as ComboBox;
            if (combo != null)
            {
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    combo.SelectedIndexChanged += OnEditorListChanged;
                }
                else
                {
                    combo.TextChanged += OnEditorTextChanged;
                }
                combo.SelectionChangeCommitted += OnEditorCommitted;
            }
            else if (editor is NumericUpDown)
            {
                ((NumericUpDown)editor).ValueChanged += OnEditorTextChanged;
            }
            else
            {
                editor.TextChanged += OnEditorTextChanged;
            }
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += OnEditorLeave;
            editor.Focus();
            if (combo != null && combo.DropDownStyle == ComboBoxStyle.DropDownList && IsHandleCreated)
            {
                // Opened after the click that started the edit is over.
                BeginInvoke((MethodInvoker)delegate { if (editingControl == combo) combo.DroppedDown = true; });
            }
        }

        // A typed change: reported while editing.
        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (!initializingEdit && sender == editingControl)
            {
                editorDirty = true;
                CellEditedFormattedValueChanged?.Invoke(this, new CellEditedFormattedValueChangedEventArgs(editingRow, editingCell.index, editingCell.Name, CellScope.Row));
            }
        }

        // A pick in a list: reported when the edit ends, after the value is stored.
        private void OnEditorListChanged(object sender, EventArgs e)
        {
            if (!initializingEdit && sender == editingControl)
            {
                editorDirty = true;
                pendingChange = true;
            }
        }

        private void OnEditorCommitted(object sender, EventArgs e)
        {
            DeferEndEdit(sender);
        }

        private void OnEditorLeave(object sender, EventArgs e)
        {
            DeferEndEdit(sender);
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                bool commit = e.KeyCode == Keys.Enter;
                BeginInvoke((MethodInvoker)delegate { if (editingControl == sender) EndEdit(commit); Focus(); });
            }
        }

        // The editor is removed outside its own event handler.
        private void DeferEndEdit(object editor)
        {
            if (IsHandleCreated)
            {
                BeginInvoke((MethodInvoker)delegate { if (editingControl == editor) EndEdit(true); });
            }
        }

        /// <summary>
        /// Ends the edit: the cell terminates the control (still EditingControl then), the value is
        /// stored, and CellEditedFormattedValueChanged (for a list pick), CellEndEdit and
        /// CellValidated are raised.
        /// </summary>
        private void EndEdit(bool commit)
        {
            Control editor = editingControl;
            if (editor == null)
            {
                return;
            }
            Cell cell = editingCell;
            int rowIndex = editingRow;
            // Only a value the user changed is stored.
            commit = commit && editorDirty;
            object value = commit ? cell.GetEditedValue(editor) : cell.Value;
            bool changed = pendingChange && commit;
            cell.EndEditing(rowIndex);
            editingControl = null;
            editingCell = null;
            pendingChange = false;
            editorDirty = false;
            bool hadFocus = editor.ContainsFocus;
            editor.Leave -= OnEditorLeave;
            Controls.Remove(editor);
            editor.Dispose();
            if (editingFont != null)
            {
                editingFont.Dispose();
                editingFont = null;
            }
            if (hadFocus && !IsDisposed)
            {
                Focus();
            }
            if (commit)
            {
                cell.Value = value;
            }
            if (changed)
            {
                CellEditedFormattedValueChanged?.Invoke(this, new CellEditedFormattedValueChangedEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
            }
            CellEndEdit?.Invoke(this, new CellEndEditEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
            CellValidated?.Invoke(this, new CellEventArgs(rowIndex, cell.index, cell.Name, CellScope.Row));
            Invalidate();
        }
    }
}
