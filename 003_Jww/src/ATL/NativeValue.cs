/*
 * Represents a 4-byte native value as an opaque struct. Copying and destroying it are passed
 * unchanged to NativeMethods as raw pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct NativeValue
{
	[SpecialName]
	public static unsafe void Copy(NativeValue* destination, NativeValue* source)
	{
		NativeMethods.CopyValue(destination, source);
	}

	[SpecialName]
	public static unsafe void Destroy(NativeValue* value)
	{
		NativeMethods.DestroyValue(value);
	}
}
