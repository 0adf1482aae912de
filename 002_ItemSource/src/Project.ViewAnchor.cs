internal sealed partial class Project
{
	/// <summary>
	/// Where a bar or panel sits: one dock side, or Floating with the last side kept beside it;
	/// Hidden may be added to any of them.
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
		Hidden = 32,
		HIDDEN = Hidden,
	}
}
