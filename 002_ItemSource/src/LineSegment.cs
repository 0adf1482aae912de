/*
 * Stores a straight segment between two points, moves its four coordinates through a
 * BinarySerializer in either direction, and computes its length.
 */
using System;

internal sealed class LineSegment : SerializableElement
{
    public override void Serialize(BinarySerializer serializer)
    {
        base.Serialize(serializer);
        // Reading and writing share one fixed field order after the base fields, so both branches
        // must stay in step or stored data is misread.
        if (serializer.IsWriting())
        {
            serializer.Write(this.StartX);
            serializer.Write(this.StartY);
            serializer.Write(this.EndX);
            serializer.Write(this.EndY);
            return;
        }
        serializer.Read(out this.StartX);
        serializer.Read(out this.StartY);
        serializer.Read(out this.EndX);
        serializer.Read(out this.EndY);
    }

    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420274);
    }

    public double Length()
    {
        double startX = this.StartX;
        double endX = this.EndX;
        double startY = this.StartY;
        double endY = this.EndY;
        // Euclidean distance: for example, (0,0) to (3,4) gives sqrt(9+16) = 5.
        return Math.Sqrt(Math.Pow(startX - endX, 2.0) + Math.Pow(startY - endY, 2.0));
    }

    public double StartX;

    public double StartY;

    public double EndX;

    public double EndY;
}
