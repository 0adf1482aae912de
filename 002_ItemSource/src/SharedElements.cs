/*
 * Holds a flag on a FlagHolder for the length of a using block so only one scope owns it at a
 * time, and passes one window message from a grid to its enclosing HostControl.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal sealed class ExclusiveScope : IDisposable {
	
	private FlagHolder holder;
	
	/// <summary>
	/// When the flag is already set and allowNested is true, this scope holds nothing, so its
	/// Dispose leaves the flag to the outer scope.
	/// </summary>
	public ExclusiveScope(FlagHolder flagHolder, [MarshalAs(UnmanagedType.U1)] bool allowNested) {
		if (flagHolder.Flag) {
			this.holder = null;
			if (!allowNested) {
				throw new ErrorMessageException(StringResourceLoader.LookupString(-622420912));
			}
		} else {
			this.holder = flagHolder;
			flagHolder.Flag = true;
		}
	}
	
	public ExclusiveScope(FlagHolder flagHolder) {
		// Throws when the flag is already set.
		if (flagHolder.Flag) {
			this.holder = null;
			throw new ErrorMessageException(StringResourceLoader.LookupString(-622420912));
		}
		this.holder = flagHolder;
		flagHolder.Flag = true;
	}
	
	private void ReleaseFlag() {
		FlagHolder current = this.holder;
		if (current != null) {
			current.Flag = false;
			// Dropping the holder makes a second release a no-op.
			this.holder = null;
		}
	}
	
	protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			FlagHolder current = this.holder;
			if (current != null) {
				current.Flag = false;
				this.holder = null;
			}
		} else {
			this.ReleaseFlag();
		}
	}
	
	public void Dispose() {
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}

internal sealed class WheelForwardingMultiRow : GrapeCity.Win.MultiRow.GcMultiRow {
	
	protected override void WndProc(ref Message m) {
		// Message 522 never reaches the grid itself; it goes to the nearest HostControl among the
		// parents, and is dropped if there is none.
		if (m.Msg != 522) {
			base.WndProc(ref m);
			return;
		}
		for (Control parent = base.Parent; parent != null; parent = parent.Parent) {
			HostControl host = parent as HostControl;
			if (host == null) {
				continue;
			}
			host.__n076dda519b64033b86b88f67(ref m);
			return;
		}
	}
}
