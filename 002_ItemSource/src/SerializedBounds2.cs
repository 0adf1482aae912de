using System;

internal sealed class SerializedBounds2 : SerializableElement {
    public double Left;

    public double Top;

    public uint Style;

    public uint ExtendedStyle;

    public double Width;

    public double Height;

    public override void Serialize(BinarySerializer serializer) {
        // The base part is handled first so that Flags is known before the branch below. The read
        // order and write order must stay the same.
        base.Serialize(serializer);
        if (!serializer.IsWriting()) {
            serializer.Read(out Left);
            serializer.Read(out Top);
            serializer.Read(out Style);
            // Only records whose Flags is 100 carry ExtendedStyle, Width and Height. For any other
            // record these keep their defaults when read and are not written.
            if (this.Flags == 100) {
                serializer.Read(out ExtendedStyle);
                serializer.Read(out Width);
                serializer.Read(out Height);
            }
            return;
        }
        serializer.Write(Left);
        serializer.Write(Top);
        serializer.Write(Style);
        if (this.Flags == 100) {
            serializer.Write(ExtendedStyle);
            serializer.Write(Width);
            serializer.Write(Height);
        }
    }

    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420687);
    }
}
