using StoreModel;

/// <summary>
/// Exposes a ReportEntry (a block definition) as a StoreGroup. Each property reads and writes a
/// field of GroupEntry, and each child element adds its record to GroupEntry.Children.
/// </summary>
internal sealed class GroupSource : StoreGroup
{
    internal ReportEntry GroupEntry;

    public GroupSource()
    {
        GroupEntry = new ReportEntry(this);
    }

    protected override uint Group { get { return GroupEntry.Id; } set { GroupEntry.Id = value; } }
    protected override byte Category { get { return GroupEntry.Kind; } set { GroupEntry.Kind = value; } }
    protected override ushort Pitch { get { return GroupEntry.Left; } set { GroupEntry.Left = value; } }
    protected override ushort PenWidth { get { return GroupEntry.Top; } set { GroupEntry.Top = value; } }
    protected override ushort LayerIndex { get { return GroupEntry.Right; } set { GroupEntry.Right = value; } }
    protected override ushort GroupIndex { get { return GroupEntry.Bottom; } set { GroupEntry.Bottom = value; } }
    protected override ushort Status { get { return GroupEntry.Depth; } set { GroupEntry.Depth = value; } }
    protected override uint Number { get { return (uint)GroupEntry.Level; } set { GroupEntry.Level = (int)value; } }
    protected override bool Referenced { get { return GroupEntry.IsVisible; } set { GroupEntry.IsVisible = value; } }
    protected override System.DateTime Time { get { return GroupEntry.Timestamp; } set { GroupEntry.Timestamp = value; } }
    protected override string Name { get { return GroupEntry.Title; } set { GroupEntry.Title = value; } }

    protected internal override void AddChild(StoreElement element)
    {
        GroupEntry.Children.Add(element.GetHeader());
    }

    internal override HeaderBase GetHeader()
    {
        return GroupEntry;
    }
}
