using StoreModel;

/// <summary>
/// Exposes a BudgetSummary (a block reference) as a StoreTag. Each property reads and writes a
/// field of ContextHeader.
/// </summary>
internal sealed class SheetContext : StoreTag
{
    internal BudgetSummary ContextHeader;

    public SheetContext()
    {
        ContextHeader = new BudgetSummary(this);
    }

    protected override uint Group { get { return ContextHeader.Id; } set { ContextHeader.Id = value; } }
    protected override byte Category { get { return ContextHeader.Kind; } set { ContextHeader.Kind = value; } }
    protected override ushort Pitch { get { return ContextHeader.Left; } set { ContextHeader.Left = value; } }
    protected override ushort PenWidth { get { return ContextHeader.Top; } set { ContextHeader.Top = value; } }
    protected override ushort LayerIndex { get { return ContextHeader.Right; } set { ContextHeader.Right = value; } }
    protected override ushort GroupIndex { get { return ContextHeader.Bottom; } set { ContextHeader.Bottom = value; } }
    protected override ushort Status { get { return ContextHeader.Depth; } set { ContextHeader.Depth = value; } }
    protected override decimal X { get { return ContextHeader.Budget; } set { ContextHeader.Budget = value; } }
    protected override decimal Y { get { return ContextHeader.Spent; } set { ContextHeader.Spent = value; } }
    protected override decimal BlockWidth { get { return ContextHeader.Committed; } set { ContextHeader.Committed = value; } }
    protected override decimal BlockHeight { get { return ContextHeader.Forecast; } set { ContextHeader.Forecast = value; } }
    protected override decimal Angle { get { return ContextHeader.Variance; } set { ContextHeader.Variance = value; } }
    protected override uint BlockNumber { get { return ContextHeader.Count; } set { ContextHeader.Count = value; } }

    internal override HeaderBase GetHeader()
    {
        return ContextHeader;
    }
}
