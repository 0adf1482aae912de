/// <summary>
/// Stores five double values and a flag word as a serializable element, reading or writing them in
/// one fixed order after the base element's data; its class id is the key DataModel registers for
/// this type when loading and saving.
/// </summary>
internal sealed class BoundsRecord : SerializableElement
{
    /// <summary>
    /// The read and write branches must list the fields in the same order, because the stream holds
    /// no field names.
    /// </summary>
    public override void Serialize(BinarySerializer serializer)
    {
        base.Serialize(serializer);
        bool flag = serializer.IsWriting();
        if (flag)
        {
            serializer.Write(this.FirstValue);
            serializer.Write(this.SecondValue);
            serializer.Write(this.ThirdValue);
            serializer.Write(this.FourthValue);
            serializer.Write(this.FifthValue);
            serializer.Write(this.Flags3);
        }
        else
        {
            serializer.Read(out this.FirstValue);
            serializer.Read(out this.SecondValue);
            serializer.Read(out this.ThirdValue);
            serializer.Read(out this.FourthValue);
            serializer.Read(out this.FifthValue);
            serializer.Read(out this.Flags3);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420337);
    }

    public double FirstValue;

    public double SecondValue;

    public double ThirdValue;

    public double FourthValue;

    public double FifthValue;

    public uint Flags3;
}
