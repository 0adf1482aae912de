/*
 * Paints a spreadsheet cell from the CellState object stored as its value. A plain state fills the
 * background and, if fore and back colors differ, draws a thick line across the middle. A
 * highlighted state fills the background and centers a looked-up text. Brushes and the pen are
 * created on the state at first draw and only recolored afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet.Editors;

internal sealed class ColorCellEditor : CustomEditor
{
	protected override void Draw(Graphics Graph, Rectangle DrawRect, CellPackage CellPack)
	{
		ColorCellEditor.CellState value = CellPack.Value as ColorCellEditor.CellState;
		if (value == null || !value.IsHighlighted)
		{
			// A value that is not a CellState leaves the cell unpainted.
			if (value == null)
			{
				return;
			}
			if (value.BackBrush == null)
			{
				value.BackBrush = new CachedColorBrush(CellPack.BackColor);
			}
			else
			{
				value.BackBrush.TintColor = CellPack.BackColor;
			}
			Graph.FillRectangle(value.BackBrush.GetBrush(), DrawRect);
			// When the colors are equal the line would not show, so only the fill is drawn.
			if (CellPack.BackColor != CellPack.ForeColor)
			{
				if (value.LinePen == null)
				{
					value.LinePen = new PenSpec(CellPack.ForeColor, 3f);
				}
				else
				{
					value.LinePen.Color = CellPack.ForeColor;
				}
				// The line is inset 2 pixels at each end at the vertical middle, e.g. top 10,
				// height 21 gives y 20.
				Graph.DrawLine(value.LinePen.GetCachedPen(), DrawRect.Left + 2, DrawRect.Top + DrawRect.Height / 2, DrawRect.Right - 2, DrawRect.Top + DrawRect.Height / 2);
				return;
			}
			return;
		}
		else
		{
			if (value.BackBrush == null)
			{
				value.BackBrush = new CachedColorBrush(CellPack.BackColor);
			}
			else
			{
				value.BackBrush.TintColor = CellPack.BackColor;
			}
			Graph.FillRectangle(value.BackBrush.GetBrush(), DrawRect);
			if (value.TextBrush == null)
			{
				value.TextBrush = new CachedColorBrush(CellPack.ForeColor);
			}
			else
			{
				value.TextBrush.TintColor = CellPack.ForeColor;
			}
			string text = StringResourceLoader.LookupString(-622433940);
			Size size = TextRenderer.MeasureText(Graph, text, CellPack.Font, DrawRect.Size, TextFormatFlags.LeftAndRightPadding);
			Rectangle rectangle = DrawRect;
			// Width 100 and text width 40 move X by 30; a smaller cell keeps the full rectangle.
			if (rectangle.Width > size.Width)
			{
				rectangle.X += (rectangle.Width - size.Width) / 2;
				rectangle.Width = size.Width;
			}
			if (rectangle.Height > size.Height)
			{
				rectangle.Y += (rectangle.Height - size.Height) / 2;
				rectangle.Height = size.Height;
			}
			Graph.DrawString(text, CellPack.Font, value.TextBrush.GetBrush(), rectangle);
			return;
		}
	}

	/// <summary>
	/// The editor has no fields, so a new instance is a full copy.
	/// </summary>
	public override object Clone()
	{
		ColorCellEditor editor = new ColorCellEditor();
		return editor;
	}

	internal sealed class CellState
	{
		public bool IsHighlighted;

		public CachedColorBrush BackBrush;

		public CachedColorBrush TextBrush;

		public PenSpec LinePen;

		public CellState(bool isHighlighted)
		{
			this.IsHighlighted = isHighlighted;
		}
	}
}
