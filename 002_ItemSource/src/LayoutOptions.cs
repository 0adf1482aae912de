using System.Drawing;

/// <summary>
/// How new or edited lines and polylines are made: either as annotations on a selected path
/// (HasAlignment, with Descriptor, Wrap and Alignment) or as plain shapes with a cell style (Left)
/// and pen style (Top); IsVisible tells whether the shape can be closed and IsEnabled whether it
/// is. Enabled is set once the alignment has been settled in the guide dialog.
/// </summary>
internal sealed class LayoutOptions {
    public bool IsVisible;

    public bool IsEnabled;

    public bool HasAlignment;

    public ViewSettings.PathSelection Descriptor;

    public bool Wrap;

    public ContentAlignment Alignment = ContentAlignment.BottomLeft;

    public bool Enabled;

    public int Left;

    public int Top;

    public LayoutOptions(bool visible, bool enabled, ViewSettings.PathSelection descriptor, bool wrap, ContentAlignment alignment) {
        IsVisible = visible;
        IsEnabled = enabled;
        HasAlignment = true;
        Descriptor = descriptor;
        Wrap = wrap;
        Alignment = alignment;
    }

    public LayoutOptions(bool visible, bool enabled, int left, int top) {
        IsVisible = visible;
        IsEnabled = enabled;
        HasAlignment = false;
        Left = left;
        Top = top;
    }
}
