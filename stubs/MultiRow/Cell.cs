// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// The common base of all cells.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>
    /// A cell placed freely inside a section (template row, header or footer). The grid gives each
    /// row a clone of every template cell, so Clone keeps the runtime type.
    /// </summary>
    public abstract class Cell : ICloneable, IDisposable
    {
        private Point location;
        private Size size = new Size(80, 21);
        private object value;
        private CellStyle style;
        private bool visible = true;
        private bool enabled = true;

        internal Section section;
        internal int index = -1;

        public string Name { get; set; }
        public int TabIndex { get; set; }
        public bool ReadOnly { get; set; }
        public bool Selectable { get; set; } = true;
        public ResizeMode ResizeMode { get; set; }
        public MultiRowSelectionMode SelectionMode { get; set; }

        public Point Location
        {
            get { return location; }
            set { location = value; Changed(true); }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; Changed(true); }
        }

        public int Left
        {
            get { return location.X; }
        }

        public int Top
        {
            get { return location.Y; }
        }

        public int Width
        {
            get { return size.Width; }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; Changed(false); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(true); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(false); }
        }

        /// <summary>The cell's own style; never null.</summary>
        public CellStyle Style
        {
            get
            {
                if (style == null)
                {
                    style = new CellStyle();
                }
                return style;
            }
            set { style = value; Changed(false); }
        }

        /// <summary>The style in effect: own values, then the section's, then the grid's defaults and font.</summary>
        public CellStyle InheritedStyle
        {
            get
            {
                CellStyle result = Style.Clone();
                if (section != null)
                {
                    result.MergeFrom(section.DefaultCellStyle);
                }
                GcMultiRow grid = GcMultiRow;
                if (grid != null)
                {
                    result.MergeFrom(grid.DefaultCellStyle);
                }
                if (result.Font == null)
                {
                    result.Font = grid != null ? grid.Font : Control.DefaultFont;
                }
                return result;
            }
        }

        /// <summary>The grid showing this cell; null for a cell that is only in a template.</summary>
        public GcMultiRow GcMultiRow
        {
            get { return section != null ? section.grid : null; }
        }

        /// <summary>True when the cell is visible and lies wholly inside the grid's view.</summary>
        public bool Displayed
        {
            get { return GcMultiRow != null && GcMultiRow.IsDisplayed(this); }
        }

        /// <summary>The value being edited, or Value when the cell is not in edit.</summary>
        public object EditedFormattedValue
        {
            get
            {
                GcMultiRow grid = GcMultiRow;
                if (grid != null && grid.IsEditing(this))
                {
                    return GetEditedValue(grid.EditingControl);
                }
                return value;
            }
        }

        /// <summary>Type of the editing control; null when the cell is not edited in place.</summary>
        public virtual Type EditType
        {
            get { return null; }
        }

        public virtual Type FormattedValueType
        {
            get { return typeof(object); }
        }

        /// <summary>
        /// Changes the width by delta. Cells to the right move by delta, in this section and, in a
        /// grid, in every row and header (the same cell index stands for the same column there).
        /// </summary>
        public void HorizontalResize(int delta)
        {
            if (GcMultiRow != null)
            {
                GcMultiRow.ResizeColumn(this, delta);
            }
            else if (section != null)
            {
                section.ResizeCell(index, delta);
            }
            else
            {
                size.Width = Math.Max(0, size.Width + delta);
            }
        }

        public virtual object Clone()
        {
            Cell clone = (Cell)MemberwiseClone();
            clone.style = style != null ? style.Clone() : null;
            clone.section = null;
            clone.index = -1;
            return clone;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>Prepares GcMultiRow.EditingControl for editing this cell.</summary>
        protected virtual void InitializeEditingControl(int rowIndex, object formattedValue, CellStyle style)
        {
        }

        /// <summary>Called when the edit ends, while GcMultiRow.EditingControl still exists.</summary>
        protected virtual void TerminateEditingControl(int rowIndex)
        {
        }

        /// <summary>Draws the value as text; the grid has already filled the background.</summary>
        protected virtual void PaintCellForeground(CellPaintingEventArgs e)
        {
            DrawText(e, FormatValue(value), e.CellBounds, InheritedStyle.TextAlign);
        }

        // The grid's ways into the protected overridables.
        internal void BeginEditing(int rowIndex, object formattedValue, CellStyle style)
        {
            InitializeEditingControl(rowIndex, formattedValue, style);
        }

        internal void EndEditing(int rowIndex)
        {
            TerminateEditingControl(rowIndex);
        }

        internal void Paint(CellPaintingEventArgs e)
        {
            PaintCellForeground(e);
        }

        // The value an edit stores, read from the editing control.
        internal virtual object GetEditedValue(Control editor)
        {
            return value;
        }

        // Background used when no style sets one (Empty = the section shows through).
        internal virtual Color DefaultBackColor
        {
            get { return Color.Empty; }
        }

        // Header cells draw a raised face instead of the grid line.
        internal virtual void PaintDefaultBorder(Graphics g, Rectangle bounds)
        {
            using (Pen pen = new Pen(Color.Silver))
            {
                g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }

        // A user click at point (unzoomed, relative to the cell).
        internal virtual void OnUserClick(GcMultiRow grid, int rowIndex, Point point)
        {
            if (EditType != null && !ReadOnly)
            {
                grid.BeginEdit(this, rowIndex);
            }
        }

        internal static string FormatValue(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        internal void DrawText(CellPaintingEventArgs e, string text, Rectangle bounds, MultiRowContentAlignment align)
        {
            if (string.IsNullOrEmpty(text) || bounds.Width <= 0)
            {
                return;
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            if (align == MultiRowContentAlignment.MiddleCenter)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if (align == MultiRowContentAlignment.MiddleRight)
            {
                flags |= TextFormatFlags.Right;
            }
            Font font = e.Font ?? InheritedStyle.Font;
            Color color = enabled ? (e.ForeColor.IsEmpty ? SystemColors.ControlText : e.ForeColor) : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, text, font, bounds, color, flags);
        }

        private void Changed(bool layout)
        {
            if (section != null && section.grid != null)
            {
                section.grid.OnCellChanged(layout);
            }
        }
    }
}
