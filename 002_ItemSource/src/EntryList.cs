/*
 * Reads or writes the list through one method that branches on the serializer's direction. The
 * count goes first as a ushort, or as ushort.MaxValue followed by a uint when it doesn't fit, then
 * each element in list order; on reading, elements that are not SerializableElement are read but
 * not added.
 */
using System.Collections.Generic;

internal sealed class EntryList : List<SerializableElement> {
    public void SerializeEntries(BinarySerializer serializer) {
        if(serializer.IsWriting()) {
            // A count of exactly 65535 also takes the long form, because that value marks one.
            if(Count < ushort.MaxValue) {
                serializer.Write((ushort)Count);
            } else {
                serializer.Write(ushort.MaxValue);
                serializer.Write((uint)Count);
            }
            foreach(var entry in this) {
                serializer.WriteElement(entry);
            }
        } else {
            serializer.Read(out ushort count);
            if(count == ushort.MaxValue) {
                serializer.Read(out uint largeCount);
                for(var i = 0; i < largeCount; i++) {
                    serializer.ReadElement(out ISerializableElement element);
                    if(element is SerializableElement entry) {
                        Add(entry);
                    }
                }
            } else {
                for(var i = 0; i < count; i++) {
                    serializer.ReadElement(out ISerializableElement element);
                    if(element is SerializableElement entry) {
                        Add(entry);
                    }
                }
            }
        }
    }
}
