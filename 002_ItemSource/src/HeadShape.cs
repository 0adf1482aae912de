/// <summary>
/// Mark drawn at the tip of a label's leader line; the order is the order of the option lists.
/// </summary>
internal enum HeadShape
{
	None = 0,
	SimpleLine = None,
	Arrow = 1,
	LinearArrow = Arrow,
	Standard = Arrow,
	FilledArrow = 2,
	Circle = 3,
	Box = Circle,
	CircleLine = Circle,
	FilledCircle = 4,
	FilledBox = FilledCircle,
	Star = 5,
	Asterisk = Star,
	/// <summary>×</summary>
	Cross = 6,
	BiasCross = Cross,
	/// <summary>＋</summary>
	Plus = 7,
}
