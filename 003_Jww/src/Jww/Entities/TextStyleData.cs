/*
 * Copies a native text-style record that has no common header. The doubles at offsets 0, 8 and 16
 * become the decimal Width, Height and Spacing, and a uint Color sits at 24.
 */
namespace Jww.Entities;

public abstract class TextStyleData
{
	protected abstract decimal Width { get; set; }

	protected abstract decimal Height { get; set; }

	protected abstract decimal Spacing { get; set; }

	protected abstract uint Color { get; set; }

	internal unsafe void Load(CVelleniaJwcad.CMojiShu* data)
	{
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)data);
		Width = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 8u));
		Height = decimal2;
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 16u));
		Spacing = decimal3;
		Color = *(uint*)((nint)data + 24u);
	}
}
