internal sealed partial class Project
{
	/// <summary>
	/// How the select tools pick: a click only, a two-click line (crossing) or a two-click window
	/// (enclosing). The page navigator reads the same values as left, centre and right.
	/// </summary>
	public enum PaperLayout
	{
		None = 0,
		Left = None,
		Line = 1,
		Horizontal = Line,
		Crossing = Line,
		ModeOne = Line,
		Center = Line,
		Rectangle = 2,
		Vertical = Rectangle,
		Enclosing = Rectangle,
		ModeTwo = Rectangle,
		Right = Rectangle,
	}
}
