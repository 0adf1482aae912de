// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// The template and its sections (row, column headers, column footers).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>
    /// The layout a grid repeats: one row section, the column header sections above the rows and
    /// the column footer sections below them.
    /// </summary>
    public class Template : Component
    {
        private readonly Row row = new Row();
        private readonly ColumnHeaderSectionCollection columnHeaders = new ColumnHeaderSectionCollection();
        private readonly ColumnFooterSectionCollection columnFooters = new ColumnFooterSectionCollection();

        public Row Row
        {
            get { return row; }
        }

        public ColumnHeaderSectionCollection ColumnHeaders
        {
            get { return columnHeaders; }
        }

        public ColumnFooterSectionCollection ColumnFooters
        {
            get { return columnFooters; }
        }

        public int Width { get; set; }
    }

    /// <summary>A band of cells at free positions.</summary>
    public class Section
    {
        private readonly CellCollection cells;
        private int height = -1;

        internal GcMultiRow grid;

        public Section()
        {
            cells = new CellCollection(this);
        }

        public CellCollection Cells
        {
            get { return cells; }
        }

        public Cell this[int index]
        {
            get { return cells[index]; }
        }

        /// <summary>The set height, or else the bottom of the lowest cell.</summary>
        public int Height
        {
            get
            {
                if (height >= 0)
                {
                    return height;
                }
                int bottom = 0;
                foreach (Cell cell in cells)
                {
                    bottom = Math.Max(bottom, cell.Top + cell.Size.Height);
                }
                return bottom;
            }
            set { height = value; }
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public CellStyle DefaultCellStyle { get; set; }
        public object Tag { get; set; }

        /// <summary>A copy of this section (same type) holding clones of its cells.</summary>
        internal Section CloneSection()
        {
            Section copy = (Section)Activator.CreateInstance(GetType());
            copy.height = height;
            copy.Name = Name;
            copy.BackColor = BackColor;
            copy.DefaultCellStyle = DefaultCellStyle;
            foreach (Cell cell in cells)
            {
                copy.cells.Add((Cell)cell.Clone());
            }
            return copy;
        }

        /// <summary>Widens cell index by delta and moves the cells that start at or past its right edge.</summary>
        internal void ResizeCell(int index, int delta)
        {
            if (index < 0 || index >= cells.Count)
            {
                return;
            }
            Cell cell = cells[index];
            int right = cell.Left + cell.Width;
            int width = Math.Max(0, cell.Width + delta);
            delta = width - cell.Width;
            cell.Size = new Size(width, cell.Size.Height);
            foreach (Cell other in cells)
            {
                if (other != cell && other.Left >= right)
                {
                    other.Location = new Point(other.Left + delta, other.Top);
                }
            }
        }
    }

    /// <summary>The row section; a grid shows one copy of it per row.</summary>
    public class Row : Section
    {
    }

    public class ColumnHeaderSection : Section
    {
    }

    public class ColumnFooterSection : Section
    {
    }

    /// <summary>The cells of a section, in order; adding a cell attaches it to the section.</summary>
    public class CellCollection : Collection<Cell>
    {
        private readonly Section owner;

        internal CellCollection(Section owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            Renumber();
        }

        protected override void RemoveItem(int index)
        {
            this[index].section = null;
            base.RemoveItem(index);
            Renumber();
        }

        private void Renumber()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].section = owner;
                this[i].index = i;
            }
        }
    }

    public class ColumnHeaderSectionCollection : Collection<ColumnHeaderSection>
    {
        public void AddRange(ColumnHeaderSection[] sections)
        {
            foreach (ColumnHeaderSection section in sections)
            {
                Add(section);
            }
        }
    }

    public class ColumnFooterSectionCollection : Collection<ColumnFooterSection>
    {
        public void AddRange(ColumnFooterSection[] sections)
        {
            foreach (ColumnFooterSection section in sections)
            {
                Add(section);
            }
        }
    }
}
