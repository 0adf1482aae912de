/*
 * Copies six consecutive uints from a native line-style record into abstract properties, at
 * offsets 0 through 20 in 4-byte steps. This record has no common header.
 */
namespace Jww.Entities;

public abstract class LineStyleData
{
	protected abstract uint Pattern { get; set; }

	protected abstract uint Segment { get; set; }

	protected abstract uint Pitch { get; set; }

	protected abstract uint Unit { get; set; }

	protected abstract uint Alpha { get; set; }

	protected abstract uint Count { get; set; }

	internal unsafe void Load(CVelleniaJwcad.CSenshu* data)
	{
		Pattern = *(uint*)data;
		Segment = *(uint*)((nint)data + 4u);
		Pitch = *(uint*)((nint)data + 8u);
		Unit = *(uint*)((nint)data + 12u);
		Alpha = *(uint*)((nint)data + 16u);
		Count = *(uint*)((nint)data + 20u);
	}
}
