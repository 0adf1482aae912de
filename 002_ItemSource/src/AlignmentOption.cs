using System.Drawing;

/// <summary>
/// How one selected path is shown: wrapping, alignment, and whether it is visible (true by
/// default).
/// </summary>
internal sealed class AlignmentOption {
    public bool Visible = true;

    public ViewSettings.PathSelection Source;

    public bool Wrap;

    public ContentAlignment Alignment;

    public AlignmentOption(ViewSettings.PathSelection source, bool wrap, ContentAlignment alignment) {
        Source = source;
        Wrap = wrap;
        Alignment = alignment;
    }
}
