/*
 * Wraps a named manual-reset event shared between processes. The constructor creates the event;
 * unless allowExisting is true, it drops the handle when the name already existed, which IsClosed
 * then reports. Open attaches to an existing event and gives a closed instance if none exists.
 * Every operation returns false on a closed instance. Dispose resets the event only if this
 * instance signalled it, then closes the handle.
 */
using System;
using System.Threading;

/// <summary>
/// 名前付きイベントによるプロセス間の通知
/// </summary>
internal sealed class SingleInstanceSignal : IDisposable
{
    private EventWaitHandle handle_;
    /// <summary>
    /// Set by Signal and never cleared, so an instance sets the event at most once, even after
    /// Reset.
    /// </summary>
    private bool signaled_;

    public SingleInstanceSignal(string name, bool allowExisting = false)
    {
        bool createdNew;
        // Manual reset: once set, the event stays signalled and releases every waiter until Reset
        // is called.
        handle_ = new EventWaitHandle(false, EventResetMode.ManualReset, name, out createdNew);
        if (!allowExisting)
        {
            if (!createdNew)
            {
                handle_.Close();
                handle_ = null;
            }
        }
    }

    private SingleInstanceSignal(EventWaitHandle handle)
    {
        handle_ = handle;
    }

    public bool IsClosed()
    {
        return handle_ == null;
    }

    public void Dispose()
    {
        if (handle_ != null)
        {
            if (signaled_) Reset();
            handle_.Close();
        }
    }

    public bool Wait()
    {
        if (handle_ == null) return false;
        return handle_.WaitOne();
    }

    public bool WaitFor(int millisecondsTimeout)
    {
        if (handle_ == null) return false;
        // Returns false both on timeout and when the handle is closed.
        return handle_.WaitOne(millisecondsTimeout, false);
    }

    public bool Signal()
    {
        if (handle_ == null) return false;
        if (signaled_) return false;
        try
        {
            // Marked before Set is called, so a Set that throws still blocks later attempts.
            signaled_ = true;
            return handle_.Set();
        }
        catch
        {
            return false;
        }
    }

    public bool Reset()
    {
        if (handle_ == null) return false;
        try
        {
            return handle_.Reset();
        }
        catch
        {
            return false;
        }
    }

    public static SingleInstanceSignal Open(string name)
    {
        EventWaitHandle handle;
        try
        {
            handle = EventWaitHandle.OpenExisting(name);
        }
        catch
        {
            handle = null;
        }
        return new SingleInstanceSignal(handle);
    }
}
