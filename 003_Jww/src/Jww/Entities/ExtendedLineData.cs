/*
 * Loads a native extended-line record into abstract properties. After the common header, seven
 * doubles at 8-byte steps from offset 24 fill X1, Y1, X2, Y2, Gap1, Angle and Gap2, and a uint
 * Flags follows at 80.
 */
namespace Jww.Entities;

public abstract class ExtendedLineData : CommonData
{
	protected abstract decimal X1 { get; set; }

	protected abstract decimal Y1 { get; set; }

	protected abstract decimal X2 { get; set; }

	protected abstract decimal Y2 { get; set; }

	protected abstract decimal Gap1 { get; set; }

	protected abstract decimal Angle { get; set; }

	protected abstract decimal Gap2 { get; set; }

	protected abstract uint Flags { get; set; }

	protected abstract decimal Length { get; set; }

	internal unsafe void Load(CDataEnko* data)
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
		Gap1 = decimal5;
		decimal decimal6 = NativeMethods.ToDecimal(*(double*)((nint)data + 64u));
		Angle = decimal6;
		decimal decimal7 = NativeMethods.ToDecimal(*(double*)((nint)data + 72u));
		Gap2 = decimal7;
		Flags = *(uint*)((nint)data + 80u);
		// Length is not read from a fixed offset. It comes from NativeMethods.GetLength on the
		// whole record and then goes through the same decimal conversion as the stored doubles.
		decimal decimal8 = NativeMethods.ToDecimal(NativeMethods.GetLength(data));
		Length = decimal8;
	}
}
