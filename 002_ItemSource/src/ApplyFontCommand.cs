using System.Collections.Generic;

/// <summary>
/// Undo record that gives text labels the style of a CellDefinition: text, style index, font
/// family, italic, bold, size, border width, rotation and alignment.
/// </summary>
internal sealed class ApplyFontCommand : ShapeStateRecord<TextLabel>
{
    public ApplyFontCommand(EditorHost host, ICollection<TextLabel> items, CellDefinition definition, bool doDispose, bool merge)
        : base(items, label =>
        {
            label.SetText(definition.Name);
            label.FirstIndex(definition.TabIndex);
            label.fontName = definition.Text;
            label.SetItalic(definition.IsFixed);
            label.SetBold(definition.IsReadOnly);
            label.SetSize(definition.Size);
            label.SetBorderWidth(definition.Left);
            label.SetRotation(definition.Top);
            label.SetAlignment(definition.Alignment);
        }, doDispose, merge)
    {
    }
}
