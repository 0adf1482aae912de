/*
 * Loads a native line record. After the common header, the X1, Y1, X2 and Y2 doubles at offsets 24
 * through 48 are converted to decimal. Length comes from NativeMethods.GetLength rather than from
 * the record. MeasureData loads three embedded lines through this loader.
 */
namespace Jww.Entities;

public abstract class LineData : CommonData
{
	protected abstract decimal X1 { get; set; }

	protected abstract decimal Y1 { get; set; }

	protected abstract decimal X2 { get; set; }

	protected abstract decimal Y2 { get; set; }

	protected abstract decimal Length { get; set; }

	internal unsafe void Load(CDataSen* data)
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
		decimal decimal5 = NativeMethods.ToDecimal(NativeMethods.GetLength(data));
		Length = decimal5;
	}
}
