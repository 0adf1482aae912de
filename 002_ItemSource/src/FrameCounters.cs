/// <summary>
/// Plain storage for the two counters that CounterBase declares abstract.
/// </summary>
internal sealed class FrameCounters : CounterBase {
    private uint firstCounter;
    private uint secondCounter;

    protected override uint FirstCounter {
        get { return firstCounter; }
        set { firstCounter = value; }
    }
    protected override uint SecondCounter {
        get { return secondCounter; }
        set { secondCounter = value; }
    }
}
