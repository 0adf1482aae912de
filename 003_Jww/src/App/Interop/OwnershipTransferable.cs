/*
 * Base for wrappers around a native object pointer that subclasses supply; IsValid and
 * GetNativeHandle call native code only when that pointer is non-null and Singleton.IsEnabled()
 * holds, and otherwise return false or IntPtr.Zero.
 */
using System;
using App;

namespace App.Interop {
	public abstract class OwnershipTransferable : IDisposable {
		internal abstract unsafe App.Interop.Native.NativeObject* NativePointer {
			get;
		}

		protected OwnershipTransferable() {
		}

		protected unsafe bool IsValid() {
			bool result;
			if (this.NativePointer != null && Singleton.IsEnabled()) {
				result = NativeMethods.IsObjectValid(this.NativePointer);
			}
			else {
				result = false;
			}
			return result;
		}

		protected unsafe IntPtr GetNativeHandle() {
			IntPtr result;
			if (this.NativePointer != null && Singleton.IsEnabled()) {
				IntPtr intPtr = new IntPtr(NativeMethods.GetObjectHandle(this.NativePointer));
				result = intPtr;
			}
			else {
				result = IntPtr.Zero;
			}
			return result;
		}

		/// <summary>
		/// Does nothing here, so Dispose() frees only what an override releases.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
		}

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
