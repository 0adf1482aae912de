/*
 * Records moving an annotation label from its current position to a given end point as one
 * undoable step. The constructor ends editing, resets mode and opacity, and takes a reference to
 * the label. Undo puts back the start point, Release applies the end point, and each asks the host
 * to redraw. Dispose drops the reference.
 */
using System;
using System.Drawing;

internal sealed class PointAnchor : System.IDisposable, IRenderSink
{
    private AnnotationLabel label;
    private PointF startPoint;
    private PointF endPoint;

    public PointAnchor(AnnotationLabel label, PointF endPoint)
    {
        // A null label throws here, before any field is set.
        label.SetEditing(false);
        label.SetMode(default(Bounds2));
        ((ISelectable)label).SetOpacity(default(float?));
        this.label = label;
        ((ISelectable)this.label).AddRef();
        // Read after the resets, so Undo goes back to this point.
        startPoint = this.label.GetPosition();
        this.endPoint = endPoint;
    }
    public void Dispose()
    {
        if (label != null)
        {
            ((ISelectable)this.label).Release();
            // Clearing label makes a second Dispose do nothing and makes Undo and
            // Release skip their work afterwards.
            label = null;
        }
    }
	
	#region IRenderSink

	public bool GetMergeable()
	{
		return false;
	}
	
	public void Undo(EditorHost host)
	{
        if (this.label != null)
        {
            this.label.SetPosition(startPoint);
            host.cru(EditorHost.ActionKind.Redraw);
        }
	}

    public void Release(EditorHost host)
    {
        if (this.label != null)
        {
            // The constructor never moves the label; the end position is applied only here.
            this.label.SetPosition(endPoint);
            host.cru(EditorHost.ActionKind.Redraw);
        }
    }

	public void BreakFunction()
	{
	}

	#endregion
	
}
