/*
 * Loads a native filled-shape record. After the common header, eight doubles at 8-byte steps from
 * offset 24 become the pairs X1, Y1 through X4, Y4, each converted to decimal.
 */
namespace Jww.Entities;

public abstract class SolidData : CommonData
{
	protected abstract decimal X1 { get; set; }

	protected abstract decimal Y1 { get; set; }

	protected abstract decimal X2 { get; set; }

	protected abstract decimal Y2 { get; set; }

	protected abstract decimal X3 { get; set; }

	protected abstract decimal Y3 { get; set; }

	protected abstract decimal X4 { get; set; }

	protected abstract decimal Y4 { get; set; }

	protected abstract uint Color { get; set; }

	internal unsafe void Load(CDataSolid* data)
	{
		base.Load((CData*)data);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 24u));
		X1 = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 32u));
		Y1 = decimal2;
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 40u));
		X2 = decimal3;
		decimal decimal4 = NativeMethods.ToDecimal(*(double*)((nint)data + 48u));
		Y2 = decimal4;
		decimal decimal5 = NativeMethods.ToDecimal(*(double*)((nint)data + 56u));
		X3 = decimal5;
		decimal decimal6 = NativeMethods.ToDecimal(*(double*)((nint)data + 64u));
		Y3 = decimal6;
		decimal decimal7 = NativeMethods.ToDecimal(*(double*)((nint)data + 72u));
		X4 = decimal7;
		decimal decimal8 = NativeMethods.ToDecimal(*(double*)((nint)data + 80u));
		Y4 = decimal8;
		// Color's offset follows from the eight doubles: 24 + 8 × 8 = 88.
		Color = *(uint*)((nint)data + 88u);
	}
}
