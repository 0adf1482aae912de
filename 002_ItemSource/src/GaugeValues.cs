/// <summary>
/// Provides the base gauge's Offset, Range and Value as two uint fields and a decimal, with plain
/// get and set and no clamping or range checks.
/// </summary>
internal sealed class GaugeValues : StoreModel.StoreGauge {
    private uint offset;
    private uint range;
    private decimal value;

    protected override uint Offset {
        get { return offset; }
        set { offset = value; }
    }
    protected override uint Range {
        get { return range; }
        set { range = value; }
    }
    protected override decimal Value {
        get { return this.value; }
        set { this.value = value; }
    }
}
