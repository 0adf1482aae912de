/*
 * Copies a native print-pen record: the Color and Width uints at offsets 0 and 4, then the double
 * at 8, converted to decimal, for LineWidth.
 */
namespace Jww.Entities;

public abstract class PrintPenData
{
	protected abstract uint Color { get; set; }

	protected abstract uint Width { get; set; }

	protected abstract decimal LineWidth { get; set; }

	internal unsafe void Load(CVelleniaJwcad.CPrtPen* data)
	{
		Color = *(uint*)data;
		Width = *(uint*)((nint)data + 4u);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 8u));
		LineWidth = decimal64;
	}
}
