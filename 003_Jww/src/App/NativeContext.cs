/*
 * Owns a fixed-size native buffer that the constructor allocates and that Dispose or the finalizer
 * frees.
 */
using System;
using App.Native;

namespace App {
	public class NativeContext : IDisposable {
		private unsafe NativeContextData* m_pData;

		public unsafe NativeContext() {
			m_pData = (NativeContextData*)NativeMethods.Allocate(455316u);
		}

		~NativeContext() {
			this.Dispose(false);
		}

		private unsafe void ReleaseData() {
			NativeContextData* data = m_pData;
			if (data != null) {
				NativeMethods.Free(data);
				m_pData = null;
			}
		}

		/// <summary>
		/// Both paths free the buffer and null the pointer, so a repeated Dispose or a later
		/// finalizer run finds null and frees nothing twice.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing) {
			if (disposing) {
				NativeContextData* data = m_pData;
				if (data != null) {
					NativeMethods.Free(data);
					m_pData = null;
				}
			}
			else {
				this.ReleaseData();
			}
		}

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
