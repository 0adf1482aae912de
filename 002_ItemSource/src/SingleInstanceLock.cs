/*
 * Holds a named system mutex for detecting or guarding a single instance. The public constructor
 * keeps the handle only if this call created the mutex, unless allowExisting is true. With no
 * handle, IsClosed is true and Acquire, TryAcquire and Release return false. Dispose releases
 * until ReleaseMutex throws, then closes the handle.
 */
using System;
using System.Threading;

// 名前付きミューテックスによる単一インスタンスの保証です

internal sealed class SingleInstanceLock : IDisposable {
    private Mutex mutex;

    // コンストラクタ
    public SingleInstanceLock(string name, bool allowExisting = false) {
        bool createdNew;
        // The mutex is created unowned, so creating it does not take ownership, and Acquire must
        // still be called.
        mutex = new Mutex(false, name, out createdNew);
        if(!allowExisting) {
            if(!createdNew) {
                mutex.Close();
                mutex = null;
            }
        }
    }

    private SingleInstanceLock(Mutex existing) {
        mutex = existing;
    }

    // Mutex を保持していないか
    public bool IsClosed() {
        return mutex == null;
    }

    // リソースの後処理
    public void Dispose() {
        if (mutex != null) {
            while (Release());
            mutex.Close();
        }
    }

    public bool Acquire() {
        if (mutex != null) {
            return mutex.WaitOne();
        }
        return false;
    }

    public bool TryAcquire(int millisecondsTimeout) {
        if (mutex != null) {
            return mutex.WaitOne(millisecondsTimeout, false);
        }
        return false;
    }

    // Mutex の取得を解放する
    public bool Release() {
        bool released;

        if (mutex == null) {
            return false;
        }

        try {
            mutex.ReleaseMutex();
            released = true;
        } catch {
            released = false;
        }

        return released;
    }

    public static SingleInstanceLock OpenExisting(string name) {
        Mutex existing;

        try {
            existing = Mutex.OpenExisting(name);
        } catch {
            existing = null;
        }

        // If the open fails, this yields a lock with no handle, so IsClosed returns true.
        return new SingleInstanceLock(existing);
    }
}
