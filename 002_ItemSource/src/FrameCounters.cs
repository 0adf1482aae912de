/// <summary>
/// Stores two uint counters behind the base class's protected FirstCounter and SecondCounter
/// overrides, and exposes the first counter read-only through the public Rgb property.
/// </summary>
internal sealed class FrameCounters : StoreModel.StoreCounters {
    private uint firstCounter;
    private uint secondCounter;

    /// <summary>
    /// The pen colour, 0x00BBGGRR.
    /// </summary>
    public uint Rgb {
        get { return firstCounter; }
    }

    protected override uint FirstCounter {
        get { return firstCounter; }
        set { firstCounter = value; }
    }
    protected override uint SecondCounter {
        get { return secondCounter; }
        set { secondCounter = value; }
    }
}
