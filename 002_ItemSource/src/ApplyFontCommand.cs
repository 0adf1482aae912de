using System;
using System.Collections.Generic;

/// <summary>
/// Undo record that gives text labels the style of a CellDefinition: text, style index, font
/// family, italic, bold, size, border width, rotation and alignment. Each label's state before
/// and after is kept as a clone; Release copies the new state onto the labels, Undo the old one.
/// </summary>
internal sealed class ApplyFontCommand : IDisposable, IRenderSink
{
    private TextLabel[] labels;

    private TextLabel[] before;

    private TextLabel[] after;

    private bool mergeable;

    /// <param name="doDispose">The labels' references pass to this record; otherwise it takes
    /// references of its own.</param>
    /// <param name="merge">Reported by GetMergeable.</param>
    public ApplyFontCommand(EditorHost host, ICollection<TextLabel> items, CellDefinition definition, bool doDispose, bool merge)
    {
        List<TextLabel> targets = new List<TextLabel>(items.Count);
        List<TextLabel> oldStates = new List<TextLabel>(items.Count);
        List<TextLabel> newStates = new List<TextLabel>(items.Count);
        foreach (TextLabel label in items)
        {
            // A released label clones to null and is left out.
            TextLabel oldState = label.Clone() as TextLabel;
            TextLabel newState = label.Clone() as TextLabel;
            if (oldState == null || newState == null)
            {
                continue;
            }
            newState.SetText(definition.Name);
            newState.FirstIndex(definition.TabIndex);
            newState.fontName = definition.Text;
            newState.SetItalic(definition.IsFixed);
            newState.SetBold(definition.IsReadOnly);
            newState.SetSize(definition.Size);
            newState.SetBorderWidth(definition.Left);
            newState.SetRotation(definition.Top);
            newState.SetAlignment(definition.Alignment);
            if (!doDispose)
            {
                label.AddRef();
            }
            targets.Add(label);
            oldStates.Add(oldState);
            newStates.Add(newState);
        }
        labels = targets.ToArray();
        before = oldStates.ToArray();
        after = newStates.ToArray();
        mergeable = merge;
    }

    public void Dispose()
    {
        if (labels == null)
        {
            return;
        }
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].Release();
            before[i].Release();
            after[i].Release();
        }
        labels = null;
        before = null;
        after = null;
    }

    public bool GetMergeable()
    {
        return mergeable;
    }

    public void Undo(EditorHost host)
    {
        CopyStates(host, before);
    }

    public void Release(EditorHost host)
    {
        CopyStates(host, after);
    }

    public void Commit()
    {
    }

    private void CopyStates(EditorHost host, TextLabel[] states)
    {
        if (labels == null)
        {
            return;
        }
        for (int i = 0; i < labels.Length; i++)
        {
            states[i].CopyTo(labels[i]);
        }
        if (labels.Length > 0)
        {
            host.cru(EditorHost.ActionKind.Modify);
            host.cqy.Refresh();
        }
    }
}
