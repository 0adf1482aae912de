/// <summary>
/// Base of the primitive shapes (arc, line, path, text, image) that keep their own geometry and
/// pen.
/// </summary>
internal abstract class ReferenceSlot : ISelectable
{
}
