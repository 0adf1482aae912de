/*
 * Copies two uints from a native pen record: Color at offset 0 and Width at offset 4.
 */
namespace Jww.Entities;

public abstract class PenData
{
	protected abstract uint Color { get; set; }

	protected abstract uint Width { get; set; }

	internal unsafe void Load(CVelleniaJwcad.CPen* data)
	{
		Color = *(uint*)data;
		Width = *(uint*)((nint)data + 4u);
	}
}
