/*
 * Keeps a private static array of 64-bit flag values.
 */
using System.Management;

internal static class FlagHolder
{
    private static ulong[] flags;

    static FlagHolder()
    {
    }
}
