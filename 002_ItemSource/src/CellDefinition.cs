using System.Drawing;

/// <summary>
/// The text style of a label as the format dialog edits it: style text, style index (1-based),
/// font family, italic and bold, size, border width, rotation and alignment. Like
/// AlignmentOption, IsVisible (true by default) hides the alignment choice, and IsMultiline tells
/// that the alignment was changed.
/// </summary>
internal sealed class CellDefinition
{
    public string Name;

    public int TabIndex;

    public string Text;

    public bool IsFixed;

    public bool IsReadOnly;

    public SizeF Size;

    public float Left;

    public float Top;

    public bool IsVisible = true;

    public bool IsMultiline;

    public ContentAlignment Alignment;

    public CellDefinition(string name, int tabIndex, string text, bool isFixed, bool isReadOnly, SizeF size, float left, float top, bool isMultiline, ContentAlignment alignment)
    {
        Name = name;
        TabIndex = tabIndex;
        Text = text;
        IsFixed = isFixed;
        IsReadOnly = isReadOnly;
        Size = size;
        Left = left;
        Top = top;
        IsMultiline = isMultiline;
        Alignment = alignment;
    }
}
