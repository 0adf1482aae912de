using StoreModel;

/// <summary>
/// Exposes a ProjectMetrics (an image) as a StoreRowSource. Each property reads and writes a field
/// of SourceHeader.
/// </summary>
internal sealed class RowSource : StoreRowSource
{
    internal ProjectMetrics SourceHeader;

    public RowSource()
    {
        SourceHeader = new ProjectMetrics(this);
    }

    protected override uint Group { get { return SourceHeader.Id; } set { SourceHeader.Id = value; } }
    protected override byte Category { get { return SourceHeader.Kind; } set { SourceHeader.Kind = value; } }
    protected override ushort Pitch { get { return SourceHeader.Left; } set { SourceHeader.Left = value; } }
    protected override ushort PenWidth { get { return SourceHeader.Top; } set { SourceHeader.Top = value; } }
    protected override ushort LayerIndex { get { return SourceHeader.Right; } set { SourceHeader.Right = value; } }
    protected override ushort GroupIndex { get { return SourceHeader.Bottom; } set { SourceHeader.Bottom = value; } }
    protected override ushort Status { get { return SourceHeader.Depth; } set { SourceHeader.Depth = value; } }
    protected override decimal X { get { return SourceHeader.Revenue; } set { SourceHeader.Revenue = value; } }
    protected override decimal Y { get { return SourceHeader.Cost; } set { SourceHeader.Cost = value; } }
    protected override decimal Width { get { return SourceHeader.Margin; } set { SourceHeader.Margin = value; } }
    protected override decimal Height { get { return SourceHeader.Tax; } set { SourceHeader.Tax = value; } }
    protected override uint Color { get { return SourceHeader.Units; } set { SourceHeader.Units = value; } }
    protected override decimal Angle { get { return SourceHeader.Discount; } set { SourceHeader.Discount = value; } }
    protected override decimal Spacing { get { return SourceHeader.Freight; } set { SourceHeader.Freight = value; } }
    protected override decimal FontSize { get { return SourceHeader.Surcharge; } set { SourceHeader.Surcharge = value; } }
    protected override decimal Offset { get { return SourceHeader.Total; } set { SourceHeader.Total = value; } }
    protected override string Text { get { return SourceHeader.Code; } set { SourceHeader.Code = value; } }
    protected override string Caption { get { return SourceHeader.Label; } set { SourceHeader.Label = value; } }
    protected override double[] Values { get { return SourceHeader.Samples; } set { SourceHeader.Samples = value; } }
    protected override BinaryRecord Attachment { get { return SourceHeader.Attachment; } set { SourceHeader.Attachment = value; } }

    internal override HeaderBase GetHeader()
    {
        return SourceHeader;
    }
}
