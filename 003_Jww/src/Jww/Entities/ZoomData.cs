/*
 * Copies a native zoom record that has no common header. The doubles at 0, 8 and 16 become the
 * decimal X, Y and Magnification, and a uint State follows at 24.
 */
namespace Jww.Entities;

public abstract class ZoomData
{
	protected abstract decimal X { get; set; }

	protected abstract decimal Y { get; set; }

	protected abstract decimal Magnification { get; set; }

	protected abstract uint State { get; set; }

	internal unsafe void Load(CVelleniaJwcad.CZoomJump* data)
	{
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)data);
		X = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 8u));
		Y = decimal2;
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 16u));
		Magnification = decimal3;
		State = *(uint*)((nint)data + 24u);
	}
}
