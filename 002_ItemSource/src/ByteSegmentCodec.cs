using System.Runtime.InteropServices;

internal sealed class ByteSegmentCodec : SegmentCodecBase
{
    /// <summary>
    /// Both methods hand straight to the base codec; U1 marshals the bool result as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool EncodeSegment(byte[] data, int length, [In] [Out] ref byte[] result)
    {
        return base.Encode(data, length, ref result);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool DecodeSegment(byte[] data, int length, [In] [Out] ref byte[] result)
    {
        return base.Decode(data, length, ref result);
    }
}
