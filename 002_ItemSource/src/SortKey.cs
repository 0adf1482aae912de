internal partial struct SortKey
{
    public SortKey.SortKind Kind;

    public string Label;

    public SortKey(string label)
    {
        this.Label = label;
        // A label-only key gets Kind Invalid; the two-argument constructor sets a kind.
        this.Kind = SortKey.SortKind.Invalid;
    }

    public SortKey(string label, SortKey.SortKind kind)
    {
        this.Label = label;
        this.Kind = kind;
    }
}
