/*
 * Copies a native layer record: a string object at offset 0, then Flags and Count as uints at
 * offsets 4 and 8.
 */
namespace Jww.Entities;

public abstract class LayerData
{
	protected abstract string Name { get; set; }

	protected abstract uint Flags { get; set; }

	protected abstract uint Count { get; set; }

	internal unsafe void Load(CJwwLayer* data)
	{
		Name = new string(NativeMethods.GetChars((ATL.NativeString*)data));
		Flags = *(uint*)((nint)data + 4u);
		Count = *(uint*)((nint)data + 8u);
	}
}
