/*
 * Reads a native block record into abstract properties. The common header comes first. Then five
 * doubles at 8-byte steps from offset 24 are each converted to decimal, and a uint block number is
 * read at offset 64. Subclasses supply the storage; Load only assigns through the setters.
 */
namespace Jww.Entities;

public abstract class BlockData : CommonData
{
	protected abstract decimal X { get; set; }

	protected abstract decimal Y { get; set; }

	protected abstract decimal BlockWidth { get; set; }

	protected abstract decimal BlockHeight { get; set; }

	protected abstract decimal Angle { get; set; }

	protected abstract uint BlockNumber { get; set; }

	internal unsafe void Load(CDataBlock* data)
	{
		base.Load((CData*)data);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 24u));
		X = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 32u));
		Y = decimal2;
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 40u));
		BlockWidth = decimal3;
		decimal decimal4 = NativeMethods.ToDecimal(*(double*)((nint)data + 48u));
		BlockHeight = decimal4;
		decimal decimal5 = NativeMethods.ToDecimal(*(double*)((nint)data + 56u));
		Angle = decimal5;
		BlockNumber = *(uint*)((nint)data + 64u);
	}
}
