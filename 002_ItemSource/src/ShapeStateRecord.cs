using System;
using System.Collections.Generic;

/// <summary>
/// Undo record that gives shapes a new state. Each shape's state before and after is kept as a
/// clone; Release copies the new state onto the shapes, Undo the old one.
/// </summary>
internal abstract class ShapeStateRecord<T> : IDisposable, IRenderSink where T : class, IShape
{
    private T[] shapes;

    private T[] before;

    private T[] after;

    private bool mergeable;

    /// <param name="apply">Gives the after-state clone its new values.</param>
    /// <param name="doDispose">The shapes' references pass to this record; otherwise it takes
    /// references of its own.</param>
    /// <param name="merge">Reported by GetMergeable.</param>
    protected ShapeStateRecord(ICollection<T> items, Action<T> apply, bool doDispose, bool merge)
    {
        List<T> targets = new List<T>(items.Count);
        List<T> oldStates = new List<T>(items.Count);
        List<T> newStates = new List<T>(items.Count);
        foreach (T shape in items)
        {
            // A released shape clones to null and is left out.
            T oldState = shape.Clone() as T;
            T newState = shape.Clone() as T;
            if (oldState == null || newState == null)
            {
                continue;
            }
            apply(newState);
            if (!doDispose)
            {
                shape.AddRef();
            }
            targets.Add(shape);
            oldStates.Add(oldState);
            newStates.Add(newState);
        }
        shapes = targets.ToArray();
        before = oldStates.ToArray();
        after = newStates.ToArray();
        mergeable = merge;
    }

    public void Dispose()
    {
        if (shapes == null)
        {
            return;
        }
        for (int i = 0; i < shapes.Length; i++)
        {
            shapes[i].Release();
            before[i].Release();
            after[i].Release();
        }
        shapes = null;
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

    private void CopyStates(EditorHost host, T[] states)
    {
        if (shapes == null)
        {
            return;
        }
        for (int i = 0; i < shapes.Length; i++)
        {
            states[i].CopyTo(shapes[i]);
        }
        if (shapes.Length > 0)
        {
            host.cru(EditorHost.ActionKind.Modify);
            host.cqy.Refresh();
        }
    }
}
