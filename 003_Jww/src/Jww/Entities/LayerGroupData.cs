/*
 * Copies a native layer-group record: a name string at offset 0, two uints at 4 and 8, a Scale
 * double at 16 converted to decimal, and Order at 24.
 */
namespace Jww.Entities;

public abstract class LayerGroupData
{
	protected abstract string Name { get; set; }

	protected abstract uint State { get; set; }

	protected abstract uint WriteLayer { get; set; }

	protected abstract decimal Scale { get; set; }

	protected abstract uint Order { get; set; }

	internal unsafe void Load(CJwwLayerGroup* data)
	{
		Name = new string(NativeMethods.GetChars((ATL.NativeString*)data));
		State = *(uint*)((nint)data + 4u);
		WriteLayer = *(uint*)((nint)data + 8u);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 16u));
		Scale = decimal64;
		Order = *(uint*)((nint)data + 24u);
	}
}
