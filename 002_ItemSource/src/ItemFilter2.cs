/// <summary>
/// Which shapes an edit record keeps: those a layer can hold (a Primary or Secondary kind, or a
/// Marker), not the temporary overlays.
/// </summary>
internal static class ItemFilter2
{
	public static bool Accepts(IShape shape)
	{
		ShapeKind kind = shape.GetKind();
		return (kind & ShapeKind.Primary) == ShapeKind.Primary
			|| (kind & ShapeKind.Secondary) == ShapeKind.Secondary
			|| kind == ShapeKind.Marker;
	}
}
