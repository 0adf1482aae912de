internal sealed partial class Project
{
	/// <summary>
	/// Where a bar or panel sits: one dock side; Floating (also named Hidden) marks a bar that is not
	/// docked or not shown, with its last side kept beside it.
	/// </summary>
	[System.Flags]
	public enum ViewAnchor
	{
		None = 0,
		Top = 1,
		TOP = Top,
		Bottom = 2,
		BOTTOM = Bottom,
		Left = 4,
		LEFT = Left,
		Right = 8,
		RIGHT = Right,
		Floating = 16,
		Hidden = Floating,
		HIDDEN = Hidden,
	}
}
