/*
 * Keeps a start and end point; Undo passes start and Release passes end to the host's jgk, each
 * followed by cru with ActionKind.viz.
 */
using System;
using System.Drawing;

internal sealed class PointRange : IDisposable, IRenderSink
{
    private PointF start;

    private PointF end;

    public PointRange(PointF startPoint, PointF endPoint)
    {
        start = startPoint;
        end = endPoint;
    }

    public void Dispose()
    {
    }

    public bool GetMergeable()
    {
        // Always reports mergeable, whatever the stored points.
        return true;
    }

    public void Undo(EditorHost host)
    {
        host.jgk(start);
        host.cru(EditorHost.ActionKind.viz);
    }

    public void Release(EditorHost host)
    {
        host.jgk(end);
        host.cru(EditorHost.ActionKind.viz);
    }

    public void Reset()
    {
    }
}
