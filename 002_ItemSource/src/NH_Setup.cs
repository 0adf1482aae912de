/// <summary>
/// Holds binary-serializable layout records, a bit-level float and double comparer, an integer
/// point type and a list entry that runs a file conversion. SerializedBounds and LayoutState each
/// read and write through a single Serialize method that branches on IsWriting, so the field order
/// in each method is the stream format for both directions. LayoutState passes the same serializer
/// to its nested elements in a fixed sequence. IntPoint converts between Vector2, System.Drawing
/// types and a packed int. ResultDialog.Execute clears the selection, runs the conversion, shows
/// the outcome and reports Finished or Aborted to its owner.
/// </summary>
sealed class SerializedBounds : SerializableElement
{

    public double OffsetX;

    public double OffsetY;

    public double ScaleX;

    public double ScaleY;

    public double Rotation;

    public double Opacity;

    public double Tilt;

    public double Depth;

    public uint Flags2;

    public override void Serialize(BinarySerializer serializer)
    {
        // The base part is handled first, so its data comes before the eight doubles in the
        // stream.
        base.Serialize(serializer);
        if (serializer.IsWriting())
        {
            // These writes must stay in the same order as the reads below, or every later value is
            // read from the wrong offset.
            serializer.Write(OffsetX);
            serializer.Write(OffsetY);
            serializer.Write(ScaleX);
            serializer.Write(ScaleY);
            serializer.Write(Rotation);
            serializer.Write(Opacity);
            serializer.Write(Tilt);
            serializer.Write(Depth);
            // Flags2 is stored only when the inherited LineWidth is 10. Read and write test the
            // same condition so the stream stays aligned; when it is skipped on read, Flags2 keeps
            // whatever value it already had.
            if (LineWidth == 10)
            {
                serializer.Write(Flags2);
            }
        }
        else
        {
            serializer.Read(out OffsetX);
            serializer.Read(out OffsetY);
            serializer.Read(out ScaleX);
            serializer.Read(out ScaleY);
            serializer.Read(out Rotation);
            serializer.Read(out Opacity);
            serializer.Read(out Tilt);
            serializer.Read(out Depth);
            if (LineWidth == 10)
            {
                serializer.Read(out Flags2);
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420660);
    }
}
static class FloatComparer
{

    /// <summary>
    /// Splits each float into sign, 8-bit exponent and 23-bit mantissa and returns true only when
    /// the exponents match and the mantissas differ by at most 16. For example, 1.0f and the next
    /// float up both have exponent 127 and mantissas 0 and 1, so the difference is 1 and the result
    /// is true. 1.0f and the float just below it have exponents 127 and 126, so the result is false
    /// even though the two are adjacent.
    /// </summary>
    public static bool AlmostEqual(float first, float second)
    {
        byte[] firstBytes = System.BitConverter.GetBytes(first);
        // Rebuilds the bit pattern from the bytes in low-to-high order, so it matches the float's
        // bits only when BitConverter produces little-endian bytes.
        int firstBits = ((firstBytes[0] | (firstBytes[1] << 8)) | (firstBytes[2] << 16)) | (firstBytes[3] << 24);
        bool firstNegative = firstBits < 0;
        int firstExponent = (firstBits >> 23) & 255;
        long firstMantissa = firstBits & 8388607;
        byte[] secondBytes = System.BitConverter.GetBytes(second);
        int secondBits = ((secondBytes[0] | (secondBytes[1] << 8)) | (secondBytes[2] << 16)) | (secondBytes[3] << 24);
        bool secondNegative = secondBits < 0;
        int secondExponent = (secondBits >> 23) & 255;
        long secondMantissa = secondBits & 8388607;
        if (firstNegative == secondNegative)
        {
            if (firstExponent != secondExponent)
            {
                return false;
            }
        }
        else
        {
            // With opposite signs the exponents still have to match, and negating the second
            // mantissa turns the difference into a sum. For +0 and -0 the sum is 0 + 0, so they
            // count as equal.
            if (firstExponent != secondExponent)
            {
                return false;
            }
            secondMantissa = -secondMantissa;
        }
        long difference = firstMantissa - secondMantissa;
        return -16 <= difference && difference <= 16;
    }

    /// <summary>
    /// Uses the same test as the float overload, but with an 11-bit exponent and a 52-bit mantissa
    /// taken straight from DoubleToInt64Bits.
    /// </summary>
    public static bool AlmostEqual(double first, double second)
    {
        long firstBits = System.BitConverter.DoubleToInt64Bits(first);
        bool firstNegative = firstBits < 0;
        int firstExponent = (int)((firstBits >> 52) & 2047);
        long firstMantissa = firstBits & 4503599627370495L;
        long secondBits = System.BitConverter.DoubleToInt64Bits(second);
        bool secondNegative = secondBits < 0;
        int secondExponent = (int)((secondBits >> 52) & 2047);
        long secondMantissa = secondBits & 4503599627370495L;
        if (firstNegative == secondNegative)
        {
            if (firstExponent != secondExponent)
            {
                return false;
            }
        }
        else
        {
            if (firstExponent != secondExponent)
            {
                return false;
            }
            secondMantissa = -secondMantissa;
        }
        long difference = firstMantissa - secondMantissa;
        return -16L <= difference && difference <= 16L;
    }
}
struct IntPoint
{

    private int x;

    private int y;

    public static readonly IntPoint Empty;

    static IntPoint()
    {
        Empty = default(IntPoint);
    }

    public IntPoint(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public IntPoint(System.Drawing.Size size)
    {
        x = size.Width;
        y = size.Height;
    }

    public IntPoint(System.Drawing.Point point)
    {
        x = point.X;
        y = point.Y;
    }

    /// <summary>
    /// Reads x from the low 16 bits and y from the high 16 bits, and each is sign-extended by the
    /// short cast. For example, 0xFFFF0002 gives x = 2 and y = -1.
    /// </summary>
    public IntPoint(int packed)
    {
        x = (short)LowWord(packed);
        y = (short)HighWord(packed);
    }

    public bool IsZero()
    {
        return x == 0 && y == 0;
    }

    public int GetX()
    {
        return x;
    }

    public void SetX(int value)
    {
        x = value;
    }

    public int GetY()
    {
        return y;
    }

    public void SetY(int value)
    {
        y = value;
    }

    public static implicit operator Vector2(IntPoint point)
    {
        return new Vector2(point.GetX(), point.GetY());
    }

    public static explicit operator System.Drawing.Size(IntPoint point)
    {
        return new System.Drawing.Size(point.GetX(), point.GetY());
    }

    public static bool operator ==(IntPoint left, IntPoint right)
    {
        return left.GetX() == right.GetX() && left.GetY() == right.GetY();
    }

    public static bool operator !=(IntPoint left, IntPoint right)
    {
        return !(left == right);
    }

    /// <summary>
    /// For (1.2, -1.7) this gives (2, -1), FromPointTruncate gives (1, -1) and FromPointRound gives
    /// (1, -2).
    /// </summary>
    public static IntPoint FromPointCeiling(Vector2 point)
    {
        return new IntPoint((int)System.Math.Ceiling(point.GetX()), (int)System.Math.Ceiling(point.GetY()));
    }

    public static IntPoint FromPointTruncate(Vector2 point)
    {
        return new IntPoint((int)point.GetX(), (int)point.GetY());
    }

    public static IntPoint FromPointRound(Vector2 point)
    {
        // Math.Round's default rounds midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4.
        return new IntPoint((int)System.Math.Round(point.GetX()), (int)System.Math.Round(point.GetY()));
    }

    public override bool Equals(object obj)
    {
        if (!(obj is IntPoint))
        {
            return false;
        }
        IntPoint other = (IntPoint)obj;
        return other.GetX() == GetX() && other.GetY() == this.GetY();
    }

    public override int GetHashCode()
    {
        // XOR gives (1,2) and (2,1) the same hash, and any point with x equal to y hashes to 0.
        return GetX() ^ GetY();
    }

    public override string ToString()
    {
        return StringResourceLoader.LookupString(-622420466) + GetX() + StringResourceLoader.LookupString(-622420456) + this.GetY() + StringResourceLoader.LookupString(-622420382);
    }

    private static int HighWord(int value)
    {
        return (value >> 16) & 0xFFFF;
    }

    private static int LowWord(int value)
    {
        return value & 0xFFFF;
    }
}
sealed class ResultDialog : ListEntry
{
    public ResultDialog(EditorHost host, string name) : base(host, name, -1)
    {
    }

    protected override void Execute()
    {
        // The selection is disposed before any of the checks below, so it is gone even when
        // Execute returns early.
        ItemBase.DisposeSelected(owner);
        AccessCheck.hii();
        // When this check fails, Execute returns without calling cru, so the owner is sent neither
        // Finished nor Aborted.
        if (!owner.cry())
        {
            return;
        }
        string message;
        switch (ConversionService.PickFileAndConvert(owner, out message))
        {
            case ActionKind.None:
                break;
            case ActionKind.Succeeded:
                System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622459936), StringResourceLoader.LookupString(-622459945), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                owner.jgi();
                break;
            // Returns straight after reporting Aborted, so the Finished report at the end is not
            // sent as well.
            case ActionKind.Cancelled:
                owner.cru(EditorHost.ActionKind.Aborted);
                return;
            case ActionKind.Failed:
            // Failed and any value not listed show the message that the conversion returned
            // through its out parameter.
            default:
                System.Windows.Forms.MessageBox.Show(message, StringResourceLoader.LookupString(-622460362), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                owner.jgi();
                break;
        }
        // Reached after None, Succeeded and Failed.
        owner.cru(EditorHost.ActionKind.Finished);
    }
}
sealed class LayoutState : SerializableElement
{
    /// <summary>
    /// Every nested element is created up front, so Serialize can read into it without having to
    /// allocate first.
    /// </summary>
    public LineSegment Header = new LineSegment();

    public ExtendedRecord Footer = new ExtendedRecord();

    public bool IsVisible;

    public LineSegment Left = new LineSegment();

    public LineSegment Right = new LineSegment();

    public SerializedBounds2 Top = new SerializedBounds2();

    public SerializedBounds2 Bottom = new SerializedBounds2();

    public SerializedBounds2 Center = new SerializedBounds2();

    public SerializedBounds2 Tail = new SerializedBounds2();

    public override void Serialize(BinarySerializer serializer)
    {
        base.Serialize(serializer);
        // Stream order is base, Header, Footer, IsVisible, Left, Right, Top, Bottom, Center, Tail.
        // Reading and writing share this one sequence, so reordering these calls changes the
        // format.
        Header.Serialize(serializer);
        Footer.Serialize(serializer);
        if (serializer.IsWriting())
        {
            serializer.Write(IsVisible);
        }
        else
        {
            serializer.Read(out IsVisible);
        }
        Left.Serialize(serializer);
        Right.Serialize(serializer);
        Top.Serialize(serializer);
        Bottom.Serialize(serializer);
        Center.Serialize(serializer);
        Tail.Serialize(serializer);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420257);
    }
}
