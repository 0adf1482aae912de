/*
 * Each public method forwards to a method of the base class. Where the caller gives no value, it
 * fills in a name from NamedSyncSource's static strings, UInt32.MaxValue as the timeout, or null
 * handles.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal class NamedSyncWrapper : __ne98c7967e888003216eb80e0.ۊ.__n4a1e12acd68b5b34556a7f83
{
	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitNamed(String name)
	{
		return base.Ҩ(name);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitFormatted(UInt32 first, UInt32 second)
	{
		// The name is built with the same NameFormat as NamedSyncSource.TrySignalFormatted, so
		// equal arguments give equal names. Reading the field first runs NamedSyncSource's static
		// constructor.
		String name = String.Format(NamedSyncSource.NameFormat, first, second);
		return base.Ҩ(name);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitDefault()
	{
		return base.Ҩ(NamedSyncSource.DefaultName);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitWithTimeout(Byte[] buffer, ref Int32 offset, WaitHandle[] handles, ref Int32 index, UInt32 timeout)
	{
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, handles, ref index, timeout);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitHandles(Byte[] buffer, ref Int32 offset, WaitHandle[] handles, ref Int32 index)
	{
		// This is the TryWaitWithTimeout call with UInt32.MaxValue fixed as the timeout.
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, handles, ref index, UInt32.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryWaitBuffer(Byte[] buffer, ref Int32 offset)
	{
		// The ref argument needs a variable even though no handles are passed; whatever the base
		// call leaves in it is discarded.
		Int32 index = 0;
		return base.__nf3673478ef08a6f6ab6dc702(buffer, ref offset, null, ref index, UInt32.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryReadRecord(Byte[] buffer, ref Int32 offset)
	{
		return base.ڤ(buffer, ref offset);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean TryReadEmpty()
	{
		return base.Ǆ();
	}
}
