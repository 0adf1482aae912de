/*
 * Each public method forwards to a method of the base class. Some pass their arguments through
 * unchanged; others fill in fixed values: a name built from NameFormat or taken from DefaultName,
 * true as the flag, UInt32.MaxValue as the timeout, or null handles. The two static strings are
 * loaded once in the static constructor, and NamedSyncWrapper reads them as well.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal class NamedSyncSource : __ne98c7967e888003216eb80e0.ۊ.Ѿ
{
	public static String DefaultName;

	public static String NameFormat;

	/// <summary>
	/// This runs before the first use of either static field, so DefaultName and NameFormat are set
	/// before any method here or in NamedSyncWrapper reads them.
	/// </summary>
	static NamedSyncSource()
	{
		NamedSyncSource.DefaultName = StringResourceLoader.LookupString(-622420815);
		NamedSyncSource.NameFormat = StringResourceLoader.LookupString(-622420847);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalNamed(String name, [MarshalAs(UnmanagedType.U1)] Boolean initialState)
	{
		return base.ӵ(name, initialState);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalFormatted(UInt32 first, UInt32 second)
	{
		// Only two values are supplied, so String.Format throws FormatException if NameFormat
		// refers to an argument index above 1.
		String name = String.Format(NamedSyncSource.NameFormat, first, second);
		// True is fixed here, where TrySignalNamed takes it from the caller as initialState.
		return base.ӵ(name, true);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalDefault()
	{
		return base.ӵ(NamedSyncSource.DefaultName, true);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalAll(WaitHandle[] handles, ref Int32 index, UInt32 timeout)
	{
		return base.ܕ(handles, ref index, timeout);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalAny(WaitHandle[] handles, ref Int32 index)
	{
		// This makes the same base call as TrySignalAll, with UInt32.MaxValue fixed as the last
		// argument.
		return base.ܕ(handles, ref index, UInt32.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalWithTimeout(Byte[] buffer, ref Int32 offset, WaitHandle[] handles, ref Int32 index, UInt32 timeout)
	{
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, handles, ref index, timeout);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalHandles(Byte[] buffer, ref Int32 offset, WaitHandle[] handles, ref Int32 index)
	{
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, handles, ref index, UInt32.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TrySignalBuffer(Byte[] buffer, ref Int32 offset)
	{
		// The base call needs a ref variable even though no handles are passed; whatever it leaves
		// here is dropped.
		Int32 index = 0;
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, null, ref index, UInt32.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryReleaseRecord(Byte[] buffer, ref Int32 offset)
	{
		return base.ڤ(buffer, ref offset);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryReleaseDefault()
	{
		return base.р();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryProbe()
	{
		return base.Ǆ();
	}
}
