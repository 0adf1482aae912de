// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// Cell styles, borders, the current-cell line and cell positions.
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>
    /// Colours, border, alignment and IME mode of a cell. An unset value (Color.Empty, null) is
    /// taken from the row's and then the grid's DefaultCellStyle (see Cell.InheritedStyle).
    /// </summary>
    public class CellStyle
    {
        private MultiRowContentAlignment? textAlign;

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public Border Border { get; set; }
        public ImeMode ImeMode { get; set; }
        public Font Font { get; internal set; }

        public MultiRowContentAlignment TextAlign
        {
            get { return textAlign ?? MultiRowContentAlignment.MiddleLeft; }
            set { textAlign = value; }
        }

        internal CellStyle Clone()
        {
            return (CellStyle)MemberwiseClone();
        }

        /// <summary>Fills every unset value of this style from source.</summary>
        internal void MergeFrom(CellStyle source)
        {
            if (source == null)
            {
                return;
            }
            if (BackColor.IsEmpty) BackColor = source.BackColor;
            if (ForeColor.IsEmpty) ForeColor = source.ForeColor;
            if (SelectionBackColor.IsEmpty) SelectionBackColor = source.SelectionBackColor;
            if (SelectionForeColor.IsEmpty) SelectionForeColor = source.SelectionForeColor;
            if (Border == null) Border = source.Border;
            if (ImeMode == ImeMode.NoControl) ImeMode = source.ImeMode;
            if (Font == null) Font = source.Font;
            if (textAlign == null) textAlign = source.textAlign;
        }
    }

    /// <summary>A plain border: set on a style, it means the cell draws no grid line.</summary>
    public class Border
    {
    }

    /// <summary>A flat, raised or lowered frame around the cell.</summary>
    public class ThreeDBorder : Border
    {
        public ThreeDEffect ThreeDEffect { get; set; }
    }

    /// <summary>The line drawn around the current cell.</summary>
    public class Line
    {
        public Line(LineStyle style, Color color)
        {
            Style = style;
            Color = color;
        }

        public LineStyle Style { get; private set; }
        public Color Color { get; private set; }
    }

    /// <summary>A cell of a row, by row index and cell name.</summary>
    public struct CellPosition
    {
        public CellPosition(int rowIndex, string cellName)
        {
            RowIndex = rowIndex;
            CellName = cellName;
        }

        public int RowIndex { get; private set; }
        public string CellName { get; private set; }
    }
}
