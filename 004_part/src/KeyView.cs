/*
 * Enumerates only the keys of the owner's bgl sequence of key/int pairs. KeyEnumerator is both the
 * sequence and its cursor: GetEnumerator hands out a cursor, and MoveNext opens the underlying
 * enumerator lazily on the first call, then copies each pair's key into Current. An integer state
 * records progress, and Dispose or exhaustion releases the underlying enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

[Serializable]
internal sealed partial class KeyView<T0> : gy<T0>, ICloneable
{
    /// <summary>
    /// State codes: -2 means not yet handed out as an enumerator, 0 means ready to start, 1 means
    /// running, 2 means a key was just yielded, and -1 means finished or released.
    /// </summary>
    private sealed class KeyEnumerator : IEnumerator<T0>, IEnumerable<T0>, IEnumerable, IEnumerator, IDisposable
    {
        private T0 currentKey;
        private int state;
        private int ownerThreadId;
        public KeyView<T0> owner;
        private KeyValuePair<T0, int> currentPair;
        private IEnumerator<KeyValuePair<T0, int>> sourceEnumerator;

        [DebuggerHidden]
        public KeyEnumerator(int initialState)
        {
            this.state = initialState;
            this.ownerThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        [DebuggerHidden]
        IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
        {
            KeyEnumerator enumerator;
            // The object reuses itself only once, and only on the thread that created it. Any
            // other call gets a fresh cursor at state 0 that shares the same owner.
            if ((Thread.CurrentThread.ManagedThreadId == this.ownerThreadId) && (this.state == -2))
            {
                this.state = 0;
                enumerator = this;
            }
            else
            {
                enumerator = new KeyEnumerator(0);
                enumerator.owner = this.owner;
            }
            return enumerator;
        }

        [DebuggerHidden]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T0>)this).GetEnumerator();
        }

        bool IEnumerator.MoveNext()
        {
            bool completed = false;
            bool flag;
            try
            {
                switch (this.state)
                {
                    case 0:
                        // Setting -1 before opening the source means a throwing GetEnumerator
                        // leaves a state that Dispose ignores.
                        this.state = -1;
                        this.sourceEnumerator = this.owner.bgl.GetEnumerator();
                        this.state = 1;
                        break;

                    // Resuming after a yielded key only needs to return to running before
                    // advancing the source.
                    case 2:
                        this.state = 1;
                        break;

                    // Finished, released or never-started (-2) cursors report no more keys.
                    default:
                        completed = true;
                        return false;
                }

                if (this.sourceEnumerator.MoveNext())
                {
                    this.currentPair = this.sourceEnumerator.Current;
                    this.currentKey = this.currentPair.Key;
                    this.state = 2;
                    flag = true;
                }
                else
                {
                    this.ReleaseSource();
                    flag = false;
                }
                completed = true;
            }
            finally
            {
                // This is still false only if an exception escaped, so the source is released
                // before the exception propagates.
                if (!completed)
                {
                    ((IDisposable)this).Dispose();
                }
            }
            return flag;
        }

        T0 IEnumerator<T0>.Current
        {
            [DebuggerHidden]
            get
            {
                return this.currentKey;
            }
        }

        [DebuggerHidden]
        void IEnumerator.Reset()
        {
            // To enumerate again, callers must request a new enumerator.
            throw new NotSupportedException();
        }

        void IDisposable.Dispose()
        {
            switch (this.state)
            {
                // Only the running states hold an open source, so disposing in any other state
                // does nothing.
                case 1:
                case 2:
                    try
                    {
                    }
                    finally
                    {
                        this.ReleaseSource();
                    }
                    return;
            }
        }

        object IEnumerator.Current
        {
            [DebuggerHidden]
            get
            {
                return this.currentKey;
            }
        }

        private void ReleaseSource()
        {
            // Marking -1 first makes later MoveNext calls return false and a second Dispose do
            // nothing.
            this.state = -1;
            if (this.sourceEnumerator != null)
            {
                this.sourceEnumerator.Dispose();
            }
        }
    }
}
