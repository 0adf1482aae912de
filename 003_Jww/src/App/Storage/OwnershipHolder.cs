/*
 * Holds a native storage pointer passed to its private constructor; explicit disposal and
 * finalization both end in Release.
 */
using System;
using App;

namespace App.Storage {
	public partial class OwnershipHolder : IDisposable {
		private unsafe NativeStorage* m_pStorage;
		/// <summary>
		/// Private, so instances come only from code inside this partial class.
		/// </summary>
		private unsafe OwnershipHolder(NativeStorage* pStorage) {
			m_pStorage = pStorage;
		}

		~OwnershipHolder() {
			this.Dispose(false);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				this.Release();
				return;
			}
			this.Release();
		}

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
