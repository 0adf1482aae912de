/*
 * Loads a native text record the way TextData does, but Color sits at offset 56, and Spacing2 and
 * FontSize fill the slots at 72 and 80. The second string is treated as a comma-separated list:
 * its first field becomes Caption and the remaining fields are parsed into Values.
 */
using System.Globalization;

namespace Jww.Entities;

public abstract class LabelData : CommonData
{
	protected abstract decimal X { get; set; }

	protected abstract decimal Y { get; set; }

	protected abstract decimal Width { get; set; }

	protected abstract decimal Height { get; set; }

	protected abstract uint Color { get; set; }

	protected abstract decimal Angle { get; set; }

	protected abstract decimal Spacing2 { get; set; }

	protected abstract decimal FontSize { get; set; }

	protected abstract decimal Offset { get; set; }

	protected abstract string Text { get; set; }

	protected internal abstract string Caption { get; set; }

	protected internal abstract double[] Values { get; set; }

	protected internal abstract LabelFormat Format { get; set; }

	internal unsafe void Load(CDataMoji* data)
	{
		base.Load((CData*)data);
		decimal decimal64 = NativeMethods.ToDecimal(*(double*)((nint)data + 24u));
		X = decimal64;
		decimal decimal2 = NativeMethods.ToDecimal(*(double*)((nint)data + 32u));
		Y = decimal2;
		decimal decimal3 = NativeMethods.ToDecimal(*(double*)((nint)data + 40u));
		Width = decimal3;
		decimal decimal4 = NativeMethods.ToDecimal(*(double*)((nint)data + 48u));
		Height = decimal4;
		Color = *(uint*)((nint)data + 56u);
		decimal decimal5 = NativeMethods.ToDecimal(*(double*)((nint)data + 64u));
		Angle = decimal5;
		decimal decimal6 = NativeMethods.ToDecimal(*(double*)((nint)data + 72u));
		Spacing2 = decimal6;
		decimal decimal7 = NativeMethods.ToDecimal(*(double*)((nint)data + 80u));
		FontSize = decimal7;
		decimal decimal8 = NativeMethods.ToDecimal(*(double*)((nint)data + 88u));
		Offset = decimal8;
		// Both strings are native string objects 4 bytes apart, at 96 and 100, and each is copied
		// into a managed string.
		Text = new string(NativeMethods.GetChars((ATL.NativeString*)((nint)data + 96)));
		char[] separator = new char[1] { ',' };
		// Split keeps empty fields, so "A,,2" gives Caption "A" and Values {0, 2}. An empty string
		// gives Caption "" and no Values.
		string[] array = new string(NativeMethods.GetChars((ATL.NativeString*)((nint)data + 100))).Split(separator);
		Caption = array[0];
		// Split always returns at least one element, so this length is never negative.
		double[] array2 = new double[array.Length - 1];
		for (int i = 0; i < array2.Length; i++)
		{
			int num = i + 1;
			// A field that fails to parse becomes 0. Parsing uses the invariant culture.
			double.TryParse(array[num], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out array2[i]);
		}
		Values = array2;
		// Format is cleared on every load, which drops any earlier value.
		Format = null;
	}
}
