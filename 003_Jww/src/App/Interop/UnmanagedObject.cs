/*
 * Exposes a write-only NativeHandle pointer over ManagedObject. When disposing, it passes true to
 * the base Dispose through a finally block, and otherwise it passes false.
 */
using App.Interop.Native;

namespace App.Interop;

public abstract class UnmanagedObject : ManagedObject
{
	internal unsafe NativeHandle* NativePointer
	{
		set
		{
			base.NativePointer = (NativeObject*)value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		base.Dispose(false);
	}
}
