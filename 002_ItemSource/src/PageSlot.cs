using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// One tile of the layer list beside the layer properties grid: the layer's number, its name and
/// its scale. Tiles are reused while scrolling, so number and layer are set after creation; a
/// tile with no layer draws only its frame.
/// </summary>
internal sealed class PageSlot : UserControl
{
	private const int Gap = 3;

	private int number;

	private FilterableTreeNode item;

	private bool highlighted;

	public PageSlot(EditorHost host, int number, FilterableTreeNode item)
	{
		this.number = number;
		this.item = item;
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		BackColor = SystemColors.Window;
		ForeColor = SystemColors.WindowText;
	}

	/// <summary>
	/// Height that shows the number, name and scale lines; the width does not change it.
	/// </summary>
	public int CalculateHeight(int width)
	{
		return Font.Height * 3 + Gap * 4;
	}

	public void SetNumber(int value)
	{
		number = value;
		Invalidate();
	}

	public void SetItem(FilterableTreeNode value)
	{
		item = value;
		Invalidate();
	}

	public void SetHighlighted(bool value)
	{
		highlighted = value;
		BackColor = value ? SystemColors.Highlight : SystemColors.Window;
		ForeColor = value ? SystemColors.HighlightText : SystemColors.WindowText;
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Rectangle bounds = ClientRectangle;
		ControlPaint.DrawBorder(e.Graphics, bounds, highlighted ? SystemColors.HighlightText : SystemColors.ControlDark, ButtonBorderStyle.Solid);
		if (item == null)
		{
			return;
		}
		int lineHeight = Font.Height + Gap;
		Rectangle line = new Rectangle(Gap, Gap, Math.Max(0, bounds.Width - Gap * 2), Font.Height);
		TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
		TextRenderer.DrawText(e.Graphics, number.ToString(), Font, line, ForeColor, flags);
		line.Y += lineHeight;
		TextRenderer.DrawText(e.Graphics, item.GetName(), Font, line, ForeColor, flags);
		line.Y += lineHeight;
		TextRenderer.DrawText(e.Graphics, item.Width.ToString() + " : " + item.Height.ToString(), Font, line, ForeColor, flags);
	}
}
