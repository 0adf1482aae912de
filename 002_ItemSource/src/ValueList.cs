/*
 * Serializes a list of NamedRecord entries in one direction-checking method. The count is written
 * as a ushort, or as ushort.MaxValue followed by a uint when it is too large, with each record
 * after it in order; on reading, any element that is not a NamedRecord is consumed but not added.
 */
using System.Collections.Generic;

internal sealed class ValueList : List<NamedRecord> {
    public void SerializeValues(BinarySerializer serializer) {
        if(serializer.IsWriting()) {
            // Exactly 65535 records also use the uint form, since a ushort of that value signals
            // it.
            if(Count < ushort.MaxValue) {
                serializer.Write((ushort)Count);
            } else {
                serializer.Write(ushort.MaxValue);
                serializer.Write((uint)Count);
            }
            foreach(var record in this) {
                serializer.WriteElement(record);
            }
        } else {
            serializer.Read(out ushort count);
            if(count == ushort.MaxValue) {
                serializer.Read(out uint largeCount);
                for(var i = 0; i < largeCount; i++) {
                    serializer.ReadElement(out ISerializableElement element);
                    if(element is NamedRecord record) {
                        Add(record);
                    }
                }
            } else {
                for(var i = 0; i < count; i++) {
                    serializer.ReadElement(out ISerializableElement element);
                    if(element is NamedRecord record) {
                        Add(record);
                    }
                }
            }
        }
    }
}
