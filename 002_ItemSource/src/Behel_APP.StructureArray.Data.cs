/*
 * Holds three UTF-16 characters set by the constructor, whose parameters are marked to marshal
 * each as an unsigned 16-bit value.
 */
using System.Runtime.InteropServices;

internal sealed class CharTriple
{
    public char FirstChar;
    public char SecondChar;
    public char ThirdChar;
    public CharTriple([MarshalAs(UnmanagedType.U2)]char firstChar, 
        [MarshalAs(UnmanagedType.U2)]char secondChar,
        [MarshalAs(UnmanagedType.U2)]char thirdChar)
    {
        this.FirstChar = firstChar;
        this.SecondChar = secondChar;
        this.ThirdChar = thirdChar;
    }
}
