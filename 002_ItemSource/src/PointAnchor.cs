using System;
using System.Drawing;

internal sealed class PointAnchor : System.IDisposable, IRenderSink
{
    private AnnotationLabel label;
    private PointF startPoint;
    private PointF endPoint;

    public PointAnchor(AnnotationLabel label, PointF endPoint)
    {
        label.__n8f58363207dafafd4f168474(false);
        label.SetMode(default(Bounds2));
        ((ISelectable)label).__na426e153f68ae3fcbe2e33e5(default(float?));
        this.label = label;
        ((ISelectable)this.label).__na426e153f68ae3fcbe2e33e5();
        // startPoint is read only after the setup calls above, so it holds the position those
        // calls leave the label at.
        startPoint = this.label.GetPosition();
        this.endPoint = endPoint;
    }
    public void Dispose()
    {
        if (label != null)
        {
            ((ISelectable)this.label).__n4b0eef52e072b54b11389245();
            // Clearing label makes a second Dispose do nothing and makes OpeningFunction and
            // Release skip their work afterwards.
            label = null;
        }
    }
	
	#region IRenderSink

	public bool Switch
	{
		get { return false; }
	}
	
	public void OpeningFunction(EditorHost host)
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
            this.label.SetPosition(endPoint);
            host.cru(EditorHost.ActionKind.Redraw);
        }
    }

	public void BreakFunction()
	{
	}

	#endregion
	
}
