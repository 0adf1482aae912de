/// <summary>
/// State bits of a point annotation's pivot.
/// </summary>
[System.Flags]
internal enum HandleState
{
	None = 0,
	Selected = 1,
	Hovered = 2,
}
