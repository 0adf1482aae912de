/*
 * Thin wrappers over kernel32 timing calls and Stopwatch: TryReadCounter reports whether the
 * performance counter could be read, ReadCounter returns the millisecond tick count, and IsEnabled
 * reports whether a high-resolution timer exists.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

sealed class PlatformQuery
{
    [DllImport("kernel32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    static extern bool QueryPerformanceCounter(out ulong count);

    [DllImport("kernel32.dll")]
    static extern int GetTickCount();

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool TryReadCounter(out ulong count)
    {
        return QueryPerformanceCounter(out count);
    }

    public static int ReadCounter()
    {
        return GetTickCount();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsEnabled()
    {
        return Stopwatch.IsHighResolution;
    }
}
