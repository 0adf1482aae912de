/// <summary>
/// Holds six uint values, namely margin, padding, spacing, indent, epsilon and tolerance, that the
/// base StoreMetrics class reads and writes through protected overrides. Each accessor is a plain
/// field get or set with no range checks, and every value starts at zero until it is assigned.
/// </summary>
internal sealed class LayoutMetrics : StoreModel.StoreMetrics {
    private uint margin;
    private uint padding;
    private uint spacing;
    private uint indent;
    private uint epsilon;
    private uint tolerance;

    protected override uint Margin {
        get { return margin; }
        set { margin = value; }
    }
    protected override uint Padding {
        get { return padding; }
        set { padding = value; }
    }
    protected override uint Spacing {
        get { return spacing; }
        set { spacing = value; }
    }
    protected override uint Indent {
        get { return indent; }
        set { indent = value; }
    }
    protected override uint Epsilon {
        get { return epsilon; }
        set { epsilon = value; }
    }
    protected override uint Tolerance {
        get { return tolerance; }
        set { tolerance = value; }
    }
}
