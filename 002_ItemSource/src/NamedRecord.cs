/*
 * Serializes a versioned record holding an enabled flag, a timestamp, a title and a nested entry
 * list, writing or reading its own fields after the base element's data.
 */
using System;

internal sealed class NamedRecord : SerializableElement
{
    public NamedRecord()
    {
    }

    public override void Serialize(BinarySerializer serializer)
    {
        base.Serialize(serializer);
        bool flag = serializer.IsWriting();
        if (flag)
        {
            serializer.Write(this.Version);
            serializer.Write(this.IsEnabled);
            serializer.Write(this.Timestamp);
            serializer.WriteString(this.Title, 0);
        }
        else
        {
            serializer.Read(out this.Version);
            serializer.Read(out this.IsEnabled);
            serializer.Read(out this.Timestamp);
            serializer.ReadString(out this.Title, 0);
        }
        // Runs for both reading and writing, since the same call serves each direction, so the
        // nested list always follows the title in the stream.
        this.Details.SerializeEntries(serializer);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ClassId()
    {
        return StringResourceLoader.LookupString(-622420242);
    }

    public uint Version;

    public bool IsEnabled;

    public DateTime Timestamp = default(DateTime);

    public string Title;

    public EntryList Details = new EntryList();
}
