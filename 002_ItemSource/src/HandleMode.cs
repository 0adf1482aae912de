/// <summary>
/// In which pass a part of a shape in edit state 1 draws: the normal pass, only the preview pass,
/// one end or both ends.
/// </summary>
internal enum HandleMode
{
	Normal = 0,
	Default = Normal,
	Visible = Normal,
	Off = Normal,
	Primary = Normal,
	None = 1,
	Editing = None,
	Hidden = None,
	On = None,
	Secondary = None,
	Single = 2,
	Both = 3,
	Active = 4,
}
