/*
 * Static helpers that forward a uint-to-double conversion and a try-style double-to-uint
 * conversion to Tx8mJzBNf9cdZIDGdI53XX34vsSAA6lOx3vnQYcQ.
 */
using System.Runtime.InteropServices;

internal sealed class NumericConverter
{
	public static double ToDouble(uint value)
	{
		return Tx8mJzBNf9cdZIDGdI53XX34vsSAA6lOx3vnQYcQ.wRkzNUKTfxR8OQAwAe(value);
	}

	/// <summary>
	/// The bool return value is marshalled as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool TryFromDouble(out uint result, double value)
	{
		return Tx8mJzBNf9cdZIDGdI53XX34vsSAA6lOx3vnQYcQ.Hv6383vFjeUhFNWdab(out result, value);
	}
}
