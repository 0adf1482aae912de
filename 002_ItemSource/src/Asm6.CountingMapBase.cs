/*
 * Returns the keys of the owning CountingMap's counts collection one at a time and drops the
 * paired counts. It does this as a hand-driven state machine that is both the enumerable and its
 * own enumerator. State -2 is the only state GetEnumerator reuses, 0 means ready to start, -1
 * means running a step or finished, 1 means an entries enumerator is open, and 2 means a key has
 * just been returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

[Serializable]
internal sealed partial class CountingMap<T> : CountingMapBase<T>, ICloneable
{
	private sealed class CountingMapEnumerator : IEnumerable<T>, IEnumerator<T>, IEnumerable, IEnumerator, IDisposable
	{
		private T current;

		private int state;

		private int initialThreadId;

		public CountingMap<T> owner;

		private KeyValuePair<T, int> entry;

		private IEnumerator<KeyValuePair<T, int>> entries;

		T IEnumerator<T>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		public CountingMapEnumerator(int initialState)
		{
			state = initialState;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		[DebuggerHidden]
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			CountingMapEnumerator enumerator;
			// The object hands out itself only once, on the creating thread and while still at -2.
			// Every other call gets a fresh enumerator at state 0 with the same owner, so separate
			// loops keep separate positions.
			if (Thread.CurrentThread.ManagedThreadId == initialThreadId && state == -2)
			{
				state = 0;
				enumerator = this;
			}
			else
			{
				enumerator = new CountingMapEnumerator(0);
				enumerator.owner = owner;
			}
			return enumerator;
		}

		[DebuggerHidden]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<T>)this).GetEnumerator();
		}

		bool IEnumerator.MoveNext()
		{
			bool handled = false;
			try
			{
				switch (state)
				{
				case 0:
					// State is -1 while counts.GetEnumerator runs, so if it throws, the Dispose in
					// the finally block finds no open entries to release.
					state = -1;
					entries = owner.counts.GetEnumerator();
					state = 1;
					break;
				case 2:
					state = 1;
					break;
				default:
					handled = true;
					return false;
				}
				if (entries.MoveNext())
				{
					entry = entries.Current;
					current = entry.Key;
					// State 2 marks a paused position, so the next call resumes with
					// entries.MoveNext instead of restarting.
					state = 2;
					handled = true;
					return true;
				}
				// When the entries run out, the inner enumerator is released and state ends at -1,
				// so later calls fall to the default case and return false.
				ReleaseEntries();
				handled = true;
				return false;
			}
			finally
			{
				if (!handled)
				{
					((IDisposable)this).Dispose();
				}
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			// Restarting is not supported; a new GetEnumerator call gives a fresh position
			// instead.
			throw new NotSupportedException();
		}

		void IDisposable.Dispose()
		{
			// Only states 1 and 2 hold an open entries enumerator; any other state has nothing to
			// dispose.
			switch (state)
			{
			case 1:
			case 2:
				try
				{
				}
				finally
				{
					ReleaseEntries();
				}
				break;
			}
		}

		private void ReleaseEntries()
		{
			state = -1;
			if (entries != null)
			{
				entries.Dispose();
			}
		}
	}
}
