/// <summary>
/// Edit state of a shape: 0 at rest, 1 while one part is edited, 2 while the whole shape moves.
/// </summary>
internal enum Bounds2 : byte
{
	None = 0,
	Normal = None,
	Editing = 1,
	Label = Editing,
	Creating = Editing,
	FullSize = Editing,
	Inactive = Editing,
	Default = Editing,
	Fixed = Editing,
	Done = Editing,
	Moving = 2,
	Transient = Moving,
	DrawingPlanning = Moving,
	Equal = Moving,
	InWork = Moving,
	AutoGasMetalArcWelding = Moving,
	/// <summary>A point annotation choosing its target.</summary>
	Target = 3,
}
