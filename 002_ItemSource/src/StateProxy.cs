using StoreModel;

/// <summary>
/// Exposes a StateRecord (a solid) as a PropertyProxyBase. Each property reads and writes a field
/// of ProxyHeader.
/// </summary>
internal sealed class StateProxy : PropertyProxyBase
{
    internal StateRecord ProxyHeader;

    public StateProxy()
    {
        ProxyHeader = new StateRecord(this);
    }

    protected override uint Group { get { return ProxyHeader.Id; } set { ProxyHeader.Id = value; } }
    protected override byte Category { get { return ProxyHeader.Kind; } set { ProxyHeader.Kind = value; } }
    protected override ushort Pitch { get { return ProxyHeader.Left; } set { ProxyHeader.Left = value; } }
    protected override ushort PenWidth { get { return ProxyHeader.Top; } set { ProxyHeader.Top = value; } }
    protected override ushort LayerIndex { get { return ProxyHeader.Right; } set { ProxyHeader.Right = value; } }
    protected override ushort GroupIndex { get { return ProxyHeader.Bottom; } set { ProxyHeader.Bottom = value; } }
    protected override ushort Status { get { return ProxyHeader.Depth; } set { ProxyHeader.Depth = value; } }
    protected override decimal X1 { get { return ProxyHeader.X1; } set { ProxyHeader.X1 = value; } }
    protected override decimal Y1 { get { return ProxyHeader.Y1; } set { ProxyHeader.Y1 = value; } }
    protected override decimal X2 { get { return ProxyHeader.X2; } set { ProxyHeader.X2 = value; } }
    protected override decimal Y2 { get { return ProxyHeader.Y2; } set { ProxyHeader.Y2 = value; } }
    protected override decimal X3 { get { return ProxyHeader.X3; } set { ProxyHeader.X3 = value; } }
    protected override decimal Y3 { get { return ProxyHeader.Y3; } set { ProxyHeader.Y3 = value; } }
    protected override decimal X4 { get { return ProxyHeader.X4; } set { ProxyHeader.X4 = value; } }
    protected override decimal Y4 { get { return ProxyHeader.Y4; } set { ProxyHeader.Y4 = value; } }
    protected override uint Color { get { return ProxyHeader.Color; } set { ProxyHeader.Color = value; } }

    internal override HeaderBase GetHeader()
    {
        return ProxyHeader;
    }
}
