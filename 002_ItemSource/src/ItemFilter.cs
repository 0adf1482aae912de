/// <summary>
/// Which shapes a layer query yields and in what order.
/// </summary>
[System.Flags]
internal enum ItemFilter
{
	All = 0,
	/// <summary>Shapes of layers that are shown only.</summary>
	EnabledOnly = 1,
	Visible = EnabledOnly,
	/// <summary>Shapes that can be picked: those of shown layers.</summary>
	Selectable = EnabledOnly | 2,
	Annotation = All,
	/// <summary>This layer only, not its descendants.</summary>
	Shallow = 4,
	/// <summary>Children last to first, own shapes after them.</summary>
	Reverse = 8,
	/// <summary>Any of these bits gives an empty sequence.</summary>
	Excluded = 16,
}
