/*
 * Holds one boolean that starts false and is exposed as a field, as text, and as a one-byte
 * marshalled return.
 */
using System.Runtime.InteropServices;

internal sealed class FlagHolder
{
    internal bool Flag;

    public FlagHolder()
    {
        Flag = false;
    }
    public override string ToString()
    {
        return Flag.ToString();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool GetFlag()
    {
        return Flag;
    }
}
