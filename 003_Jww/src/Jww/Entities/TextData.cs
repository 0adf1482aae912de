/*
 * Loads a native text record into abstract properties. After the common header come four doubles
 * from offset 24, a uint Align at 56, four more doubles from 64, and the Text and FontName strings
 * at 96 and 100. MeasureData reuses this loader for its embedded label at offset 80.
 */
namespace Jww.Entities;

public abstract class TextData : CommonData
{
	protected abstract decimal X { get; set; }

	protected abstract decimal Y { get; set; }

	protected abstract decimal Width { get; set; }

	protected abstract decimal Height { get; set; }

	protected abstract uint Align { get; set; }

	protected abstract decimal Angle { get; set; }

	protected abstract decimal LineSpacing { get; set; }

	protected abstract decimal Indent { get; set; }

	protected abstract decimal Offset { get; set; }

	protected abstract string Text { get; set; }

	protected abstract string FontName { get; set; }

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
		// The next double starts at 64 rather than 60, so bytes 60 to 63 are skipped.
		Align = *(uint*)((nint)data + 56u);
		decimal decimal5 = NativeMethods.ToDecimal(*(double*)((nint)data + 64u));
		Angle = decimal5;
		decimal decimal6 = NativeMethods.ToDecimal(*(double*)((nint)data + 72u));
		LineSpacing = decimal6;
		decimal decimal7 = NativeMethods.ToDecimal(*(double*)((nint)data + 80u));
		Indent = decimal7;
		decimal decimal8 = NativeMethods.ToDecimal(*(double*)((nint)data + 88u));
		Offset = decimal8;
		// Each string is copied into a managed string, so the object keeps no pointer into the
		// native record.
		Text = new string(NativeMethods.GetChars((ATL.NativeString*)((nint)data + 96)));
		FontName = new string(NativeMethods.GetChars((ATL.NativeString*)((nint)data + 100)));
	}
}
