using System;
using System.Collections.Generic;

/// <summary>
/// Undo record that points point annotations at the path of an AlignmentOption and gives them its
/// alignment. Each handle's state before and after is kept as a clone; Release copies the new
/// state onto the handles, Undo the old one.
/// </summary>
internal sealed class AlternateApplyAction : IDisposable, IRenderSink
{
    private PointHandle[] handles;

    private PointHandle[] before;

    private PointHandle[] after;

    private bool mergeable;

    /// <param name="doDispose">The handles' references pass to this record; otherwise it takes
    /// references of its own.</param>
    /// <param name="merge">Reported by GetMergeable.</param>
    public AlternateApplyAction(EditorHost host, ICollection<PointHandle> items, AlignmentOption option, bool doDispose, bool merge)
    {
        List<PointHandle> targets = new List<PointHandle>(items.Count);
        List<PointHandle> oldStates = new List<PointHandle>(items.Count);
        List<PointHandle> newStates = new List<PointHandle>(items.Count);
        foreach (PointHandle handle in items)
        {
            PointHandle oldState = handle.Clone() as PointHandle;
            PointHandle newState = handle.Clone() as PointHandle;
            if (oldState == null || newState == null)
            {
                continue;
            }
            newState.Bind(host.GetStyleConfig(), option.Source);
            newState.Alignment = option.Alignment;
            if (!doDispose)
            {
                handle.AddRef();
            }
            targets.Add(handle);
            oldStates.Add(oldState);
            newStates.Add(newState);
        }
        handles = targets.ToArray();
        before = oldStates.ToArray();
        after = newStates.ToArray();
        mergeable = merge;
    }

    public void Dispose()
    {
        if (handles == null)
        {
            return;
        }
        for (int i = 0; i < handles.Length; i++)
        {
            handles[i].Release();
            before[i].Release();
            after[i].Release();
        }
        handles = null;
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

    private void CopyStates(EditorHost host, PointHandle[] states)
    {
        if (handles == null)
        {
            return;
        }
        for (int i = 0; i < handles.Length; i++)
        {
            states[i].CopyTo(handles[i]);
        }
        if (handles.Length > 0)
        {
            host.cru(EditorHost.ActionKind.Modify);
            host.cqy.Refresh();
        }
    }
}
