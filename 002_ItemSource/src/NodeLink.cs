using StoreModel;

/// <summary>
/// Exposes a RateRecord (a line) as an IItem. Each property reads and writes a field of Record.
/// </summary>
internal sealed class NodeLink : IItem
{
    internal RateRecord Record;

    public NodeLink()
    {
        Record = new RateRecord(this);
    }

    protected override uint Group { get { return Record.Id; } set { Record.Id = value; } }
    protected override byte Category { get { return Record.Kind; } set { Record.Kind = value; } }
    protected override ushort Pitch { get { return Record.Left; } set { Record.Left = value; } }
    protected override ushort PenWidth { get { return Record.Top; } set { Record.Top = value; } }
    protected override ushort LayerIndex { get { return Record.Right; } set { Record.Right = value; } }
    protected override ushort GroupIndex { get { return Record.Bottom; } set { Record.Bottom = value; } }
    protected override ushort Status { get { return Record.Depth; } set { Record.Depth = value; } }
    protected override decimal X1 { get { return Record.Low; } set { Record.Low = value; } }
    protected override decimal Y1 { get { return Record.High; } set { Record.High = value; } }
    protected override decimal X2 { get { return Record.Open; } set { Record.Open = value; } }
    protected override decimal Y2 { get { return Record.Close; } set { Record.Close = value; } }
    protected override decimal Length { get { return Record.Length; } set { Record.Length = value; } }

    internal override HeaderBase GetHeader()
    {
        return Record;
    }
}
