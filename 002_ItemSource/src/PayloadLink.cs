using StoreModel;

/// <summary>
/// Exposes a PricingRecord (a text) as an IPayload. Each property reads and writes a field of
/// Record.
/// </summary>
internal sealed class PayloadLink : IPayload
{
    internal PricingRecord Record;

    public PayloadLink()
    {
        Record = new PricingRecord(this);
    }

    protected override uint Group { get { return Record.Id; } set { Record.Id = value; } }
    protected override byte Category { get { return Record.Kind; } set { Record.Kind = value; } }
    protected override ushort Pitch { get { return Record.Left; } set { Record.Left = value; } }
    protected override ushort PenWidth { get { return Record.Top; } set { Record.Top = value; } }
    protected override ushort LayerIndex { get { return Record.Right; } set { Record.Right = value; } }
    protected override ushort GroupIndex { get { return Record.Bottom; } set { Record.Bottom = value; } }
    protected override ushort Status { get { return Record.Depth; } set { Record.Depth = value; } }
    protected override decimal X { get { return Record.Minimum; } set { Record.Minimum = value; } }
    protected override decimal Y { get { return Record.Maximum; } set { Record.Maximum = value; } }
    protected override decimal EndX { get { return Record.EndX; } set { Record.EndX = value; } }
    protected override decimal EndY { get { return Record.EndY; } set { Record.EndY = value; } }
    protected override uint Style { get { return Record.Count; } set { Record.Count = value; } }
    protected override decimal Width { get { return Record.Spread; } set { Record.Spread = value; } }
    protected override decimal Height { get { return Record.Weight; } set { Record.Weight = value; } }
    protected override decimal Spacing { get { return Record.Discount; } set { Record.Discount = value; } }
    protected override decimal Angle { get { return Record.Premium; } set { Record.Premium = value; } }
    protected override string FontName { get { return Record.Code; } set { Record.Code = value; } }
    protected override string Text { get { return Record.Label; } set { Record.Label = value; } }

    internal override HeaderBase GetHeader()
    {
        return Record;
    }
}
