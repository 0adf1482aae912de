/*
 * Converts an unsigned integer to double by passing it to NativeMethods.UIntToDouble.
 */
namespace c.f;

public class Converter
{
	public static double ToDouble(uint value)
	{
		return NativeMethods.UIntToDouble(value);
	}
}
