/// <summary>
/// Keeps the base scale's horizontal, vertical and factor values as decimals and its division count
/// as a uint. Each passes through a protected override with no checks, and all start at zero.
/// </summary>
internal sealed class ScaleSettings : StoreModel.StoreScale {
    private decimal horizontal;
    private decimal vertical;
    private decimal factor;
    private uint divisions;

    protected override decimal Horizontal {
        get { return horizontal; }
        set { horizontal = value; }
    }
    protected override decimal Vertical {
        get { return vertical; }
        set { vertical = value; }
    }
    protected override decimal Factor {
        get { return factor; }
        set { factor = value; }
    }
    protected override uint Divisions {
        get { return divisions; }
        set { divisions = value; }
    }
}
