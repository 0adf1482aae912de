/*
 * Copies a record's fields into a sortable struct and back again, through the constructor and
 * ToRecordData. Records are ordered by Label, then by each int field, then by each byte field, in
 * the order they are declared. CharEntry pairs a string with one character.
 */
using System.Runtime.InteropServices;

#pragma warning disable 169
#pragma warning disable 649

internal struct SortableRecord : System.IComparable<SortableRecord>
{
    public int Rank;
    public int Slot;
    public int Depth;
    public int Weight;
    public int Level;
    public byte Flags;
    public byte Mode;
    public byte Phase;
    public byte Tier;
    public byte Stage;
    public byte Priority;
    public byte Channel;
    public byte Index;

    public string Label;

    /// <summary>
    /// Field-for-field copy of the source record, so that ToRecordData can rebuild an equal record.
    /// </summary>
    internal SortableRecord( __ne98c7967e888003216eb80e0.Ź data )
    {
        Rank = data.__nae52848a5cc2bd113f185a9a;
        Slot = data.__na76c4fefceebf00c48586420;
        Depth = data.Ō;
        Weight = data.__nddeb1682a19727eef8967426;
        Level = data.__n8cf5a94c24711e7ef6a730d1;
        Flags = data.ԩ;
        Mode = data.ʞ;
        Phase = data.Ǜ;
        Tier = data.ά;
        Stage = data.ݝ;
        Priority = data.__n725007e40bf83cf10247341c;
        Channel = data.ϒ;
        Index = data.ڴ;
        Label = data.__nf8907a91e0c9da048a9f6a95;
    }
    /// <summary>
    /// Builds a new record from the current field values, the reverse of the constructor.
    /// </summary>
    internal __ne98c7967e888003216eb80e0.Ź ToRecordData()
    {
        return new __ne98c7967e888003216eb80e0.Ź()
        {
            __nae52848a5cc2bd113f185a9a = Rank,
            __na76c4fefceebf00c48586420 = Slot,
            Ō = Depth,
            __nddeb1682a19727eef8967426 = Weight,
            __n8cf5a94c24711e7ef6a730d1 = Level,
            ԩ = Flags,
            ʞ = Mode,
            Ǜ = Phase,
            ά = Tier,
            ݝ = Stage,
            __n725007e40bf83cf10247341c = Priority,
            ϒ = Channel,
            ڴ = Index,
            __nf8907a91e0c9da048a9f6a95 = Label,
        };
    }
    /// <summary>
    /// Compares field by field and returns at the first field that differs, so later fields only
    /// break ties; zero means every field matched.
    /// </summary>
    public int CompareTo( SortableRecord other )
    {
        int t;

        // Label decides first, using the culture-sensitive ordering of string.Compare.
        t = string.Compare( Label, other.Label );
        if ( 0 != t )
        {
            return t;
        }

        // The sign of the difference gives the order; for example, Rank 3 against Rank 5 gives -2,
        // so this record sorts first.
        t = Rank - other.Rank;
        if ( 0 != t )
        {
            return t;
        }

        t = Slot - other.Slot;
        if ( 0 != t )
        {
            return t;
        }

        t = Depth - other.Depth;
        if ( 0 != t )
        {
            return t;
        }

        t = Weight - other.Weight;
        if ( 0 != t )
        {
            return t;
        }

        t = Level - other.Level;
        if ( 0 != t )
        {
            return t;
        }

        // Byte fields are promoted to int before subtracting, so the result stays between -255 and
        // 255.
        t = Flags - other.Flags;
        if ( 0 != t )
        {
            return t;
        }

        t = Mode - other.Mode;
        if ( 0 != t )
        {
            return t;
        }

        t = Phase - other.Phase;
        if ( 0 != t )
        {
            return t;
        }

        t = Tier - other.Tier;
        if ( 0 != t )
        {
            return t;
        }

        t = Stage - other.Stage;
        if ( 0 != t )
        {
            return t;
        }

        t = Priority - other.Priority;
        if ( 0 != t )
        {
            return t;
        }

        t = Channel - other.Channel;
        if ( 0 != t )
        {
            return t;
        }

        // Index is the last tie-breaker, so its difference is returned directly.
        return Index - other.Index;
    }
}

internal struct CharEntry
{
    public string Text;
    public char Symbol;

    /// <summary>
    /// The character is marshalled as an unsigned 16-bit value.
    /// </summary>
    public CharEntry( string text, [MarshalAs( UnmanagedType.U2 )] char symbol )
    {
        Text = text;
        Symbol = symbol;
    }
}
