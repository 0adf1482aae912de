/*
 * Declares a pair-combining interface, an equality delegate and ByteSink, which forwards flush,
 * three write overloads and array extraction straight to its base class.
 */
using System;
using System.Configuration.Install;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

internal interface IPairCombiner<T0, T1>
{
	Int32 Combine(T0 p0, T1 p1);
}

internal delegate bool EqualityTest<T0>(T0 p0, T0 p1);

internal sealed class ByteSink : __ne98c7967e888003216eb80e0.ʯ.י
{
	public void Flush()
	{
		base.բ();
	}

	/// <summary>
	/// Each Write overload returns the base call's result, marshalled as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Write(byte[] a, Int32 @as, Int32 by)
	{
		return base.__n092274a1248f508a1c34524a(a, @as, by);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool Write(byte[] a, Int32 @as)
	{
		return base.__n092274a1248f508a1c34524a(a, @as);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool Write(byte[] a)
	{
		return base.__n092274a1248f508a1c34524a(a);
	}

	public byte[] ToArray()
	{
		return base.ϱ();
	}
}
