/*
 * Loads a native point-like record. After the common header come X and Y doubles at 24 and 32, the
 * uints Code and Kind at 40 and 44, and the Angle and Scale doubles at 48 and 56. MeasureData
 * reuses this loader for four embedded records spaced 64 bytes apart.
 */
namespace Jww.Entities;

public abstract class DimensionData : CommonData
{
	protected abstract decimal X { get; set; }

	protected abstract decimal Y { get; set; }

	protected abstract uint Code { get; set; }

	protected abstract uint Kind { get; set; }

	protected abstract decimal Angle { get; set; }

	protected abstract decimal Scale { get; set; }

	internal unsafe void Load(CDataTen* data)
	{
		base.Load((CData*)data);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 24u));
		X = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 32u));
		Y = decimal2;
		Code = *(uint*)((nint)data + 40u);
		Kind = *(uint*)((nint)data + 44u);
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 48u));
		Angle = decimal3;
		decimal decimal4 = NativeMethods.ToDecimal(*(double*)((nint)data + 56u));
		Scale = decimal4;
	}
}
