// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// Arguments of the grid's cell events and of cell painting.
using System;
using System.Drawing;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>Names the cell an event is about: row (or section) index, cell index and name, scope.</summary>
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(int rowIndex, int cellIndex, string cellName, CellScope scope)
        {
            RowIndex = rowIndex;
            CellIndex = cellIndex;
            CellName = cellName;
            Scope = scope;
        }

        public int RowIndex { get; private set; }
        public int CellIndex { get; private set; }
        public string CellName { get; private set; }
        public CellScope Scope { get; private set; }
    }

    /// <summary>Raised when an edit of a cell ends and its value is stored.</summary>
    public class CellEndEditEventArgs : CellEventArgs
    {
        public CellEndEditEventArgs(int rowIndex, int cellIndex, string cellName, CellScope scope)
            : base(rowIndex, cellIndex, cellName, scope)
        {
        }
    }

    /// <summary>Raised when the user changes the value being edited (Cell.EditedFormattedValue).</summary>
    public class CellEditedFormattedValueChangedEventArgs : CellEventArgs
    {
        public CellEditedFormattedValueChangedEventArgs(int rowIndex, int cellIndex, string cellName, CellScope scope)
            : base(rowIndex, cellIndex, cellName, scope)
        {
        }
    }

    /// <summary>Where a cell paints: the graphics and the cell's bounds on screen (zoomed).</summary>
    public class CellPaintingEventArgs : EventArgs
    {
        public CellPaintingEventArgs(Graphics graphics, Rectangle cellBounds)
        {
            Graphics = graphics;
            CellBounds = cellBounds;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle CellBounds { get; private set; }

        // Font (zoomed) and text colour the grid chose for this cell.
        internal Font Font;
        internal Color ForeColor;
    }
}
