using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The drawing view: the canvas state (cursor, snapping, selection, highlights, overlays),
/// painting through the view transform, and the driver that runs a tool's event-hub sequence.
/// </summary>
internal sealed partial class EditorHost
{
	/// <summary>
	/// Where the snap marker stands, in drawing coordinates.
	/// </summary>
	internal sealed class SnapInfo
	{
		public PointF Location;
	}

	private CursorMode cursorMode;
	/// <summary>True while the print-area tool owns the canvas.</summary>
	internal bool crr;
	/// <summary>True while the snap marker shows a snapped point.</summary>
	internal bool IsSnapped;
	internal readonly SnapInfo SnapState = new SnapInfo();
	/// <summary>True while a tool holds the mouse.</summary>
	internal bool IsCapturing;
	private readonly List<IShape> selection = new List<IShape>();
	private readonly List<IShape> highlights = new List<IShape>();
	private readonly List<IShape> overlays = new List<IShape>();
	private readonly List<IShape> previews = new List<IShape>();
	private PointF cursorPoint;
	private bool cursorPointSet;
	private IEnumerator<IEventHub> sequence;
	private IEventHub hub;

	/// <summary>
	/// The canvas cursor.
	/// </summary>
	internal CursorMode cre
	{
		get
		{
			return this.cursorMode;
		}
		set
		{
			this.cursorMode = value;
			this.jga();
		}
	}

	/// <summary>
	/// Sets the mouse cursor from the cursor mode.
	/// </summary>
	internal void jga()
	{
		switch (this.cursorMode)
		{
		case CursorMode.Drag:
			this.Cursor = Cursors.SizeAll;
			break;
		case CursorMode.Cross:
		case CursorMode.Placing:
			this.Cursor = Cursors.Cross;
			break;
		case CursorMode.Normal:
			this.Cursor = Cursors.Default;
			break;
		default:
			this.Cursor = Cursors.Hand;
			break;
		}
	}

	/// <summary>
	/// Drawing units per millimetre of the view's scale.
	/// </summary>
	internal float GetUnitScale()
	{
		return 1f / this.GetDocument().GetFitScale();
	}

	/// <summary>
	/// Whether points snap to the shapes' points.
	/// </summary>
	internal bool IsSnapEnabled()
	{
		return this.GetProject().SnapToGrid;
	}

	/// <summary>
	/// Snaps the point to the nearest point of a shown shape or to one of the extra points, within
	/// the snap tolerance; returns whether it snapped.
	/// </summary>
	internal bool TrySnap(ref PointF point, ICollection<PointF> extra)
	{
		float tolerance = 8f * this.GetDocument().GetFitScale();
		if (extra != null)
		{
			foreach (PointF p in extra)
			{
				if (Math.Abs(p.X - point.X) <= tolerance && Math.Abs(p.Y - point.Y) <= tolerance)
				{
					point = p;
					return true;
				}
			}
		}
		using (Graphics g = this.CreateGraphics())
		{
			foreach (IShape shape in this.GetItemSequence().GetShapes(true))
			{
				if (this.overlays.Contains(shape))
				{
					continue;
				}
				PointF p = point;
				if (shape.TrySnap(g, this, ref p, tolerance))
				{
					point = p;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Hides the snap marker.</summary>
	internal void csl()
	{
		if (this.IsSnapped)
		{
			this.IsSnapped = false;
			this.Invalidate();
		}
	}

	/// <summary>The selected shapes.</summary>
	internal ICollection<IShape> jfx()
	{
		return this.selection;
	}

	internal IEnumerable<IShape> jgb()
	{
		return this.selection;
	}

	/// <summary>True when nothing is selected.</summary>
	internal bool jgl()
	{
		return this.selection.Count == 0;
	}

	/// <summary>Whether the shape is selected.</summary>
	internal bool jgo(IShape shape)
	{
		return this.selection.Contains(shape);
	}

	/// <summary>Adds the shape to the selection.</summary>
	internal void crt(IShape shape, bool redraw)
	{
		if (!this.selection.Contains(shape))
		{
			this.selection.Add(shape);
			shape.SetSelected(true);
		}
		if (redraw)
		{
			this.Invalidate();
		}
	}

	/// <summary>Removes the shape from the selection.</summary>
	internal void jgp(IShape shape)
	{
		if (this.selection.Remove(shape))
		{
			shape.SetSelected(false);
			this.Invalidate();
		}
	}

	internal void ClearSelection()
	{
		foreach (IShape shape in this.selection)
		{
			shape.SetSelected(false);
		}
		this.selection.Clear();
		this.cursorPointSet = false;
		this.Invalidate();
	}

	/// <summary>The cursor point: the pivot of the selection, or the last point a tool set.</summary>
	internal PointF jfw()
	{
		return this.cursorPoint;
	}

	internal void jgk(PointF point)
	{
		this.cursorPoint = point;
		this.cursorPointSet = true;
	}

	/// <summary>Whether a cursor point has been set since the last reset.</summary>
	internal bool jgj()
	{
		return this.cursorPointSet;
	}

	/// <summary>Forgets the cursor point.</summary>
	internal void csg()
	{
		this.cursorPointSet = false;
		this.Invalidate();
	}

	/// <summary>Shows a temporary shape over the drawing and keeps it out of snapping.</summary>
	internal void crx(IShape shape)
	{
		if (!this.overlays.Contains(shape))
		{
			this.overlays.Add(shape);
		}
		this.Invalidate();
	}

	internal void cry(IShape shape)
	{
		this.overlays.Remove(shape);
		this.Invalidate();
	}

	internal bool crv(IShape shape)
	{
		return this.overlays.Contains(shape);
	}

	/// <summary>Shows the shapes as the preview of the running transform.</summary>
	internal void crv(ICollection<IShape> shapes)
	{
		this.previews.Clear();
		this.previews.AddRange(shapes);
		this.Invalidate();
	}

	internal void ClearTemporary()
	{
		this.overlays.Clear();
		this.Invalidate();
	}

	internal void ClearPreview()
	{
		this.previews.Clear();
		this.Invalidate();
	}

	internal void AddHighlight(IShape shape)
	{
		if (!this.highlights.Contains(shape))
		{
			this.highlights.Add(shape);
		}
		this.Invalidate();
	}

	internal void ClearHighlights()
	{
		this.highlights.Clear();
		this.Invalidate();
	}

	/// <summary>
	/// Paints the paper, the shapes of the shown layers, then the selection, highlights, preview,
	/// temporary shapes and the snap marker.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		ViewportTransform v = this.GetDocument();
		v.SetViewSize(this.ClientSize);
		e.Graphics.Clear(this.BackColor);
		Rectangle paper = v.RectangleToRoundedView(v.GetPageBounds());
		using (SolidBrush brush = new SolidBrush(this.GetStyleConfig().BackgroundColor))
		{
			e.Graphics.FillRectangle(brush, paper);
		}
		e.Graphics.DrawRectangle(Pens.Black, paper);
		Canvas canvas = new Canvas(e.Graphics, this);
		try
		{
			Vector2 offset = new Vector2(0f, 0f);
			canvas.Prepare();
			foreach (IShape shape in this.GetItemSequence().GetTertiaryItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, DrawMode2.Normal, offset);
			}
			foreach (IShape shape in this.GetItemSequence().GetItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, DrawMode2.Normal, offset);
			}
			foreach (IShape shape in this.GetItemSequence().GetSecondaryItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, DrawMode2.Normal, offset);
			}
			foreach (IShape shape in this.selection)
			{
				shape.Attach(canvas, this, DrawMode2.Selected, offset);
			}
			foreach (IShape shape in this.highlights)
			{
				shape.Attach(canvas, this, DrawMode2.Highlight, offset);
			}
			foreach (IShape shape in this.previews)
			{
				shape.Attach(canvas, this, DrawMode2.Preview, offset);
			}
			foreach (IShape shape in this.overlays)
			{
				shape.Attach(canvas, this, DrawMode2.Editing, offset);
			}
		}
		finally
		{
			((IDisposable)canvas).Dispose();
		}
		if (this.IsSnapped)
		{
			Point p = v.ToRoundedViewPoint(this.SnapState.Location);
			e.Graphics.DrawRectangle(Pens.Red, p.X - 4, p.Y - 4, 8, 8);
		}
	}

	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		this.GetDocument().SetViewSize(this.ClientSize);
		this.Invalidate();
	}

	/// <summary>
	/// Runs a tool's interaction: each hub the sequence yields gets the canvas events until it
	/// signals, then the sequence goes on to the next one.
	/// </summary>
	internal void crt(IEnumerable<IEventHub> steps)
	{
		this.StopSequence();
		this.sequence = steps.GetEnumerator();
		this.NextStep();
	}

	private void NextStep()
	{
		if (this.hub != null)
		{
			this.hub.Stop();
			this.hub.ClearHandlers();
			this.hub = null;
		}
		if (this.sequence == null)
		{
			return;
		}
		if (this.sequence.MoveNext() && this.sequence.Current != null)
		{
			this.hub = this.sequence.Current;
			this.hub.Subscribe(this.OnStepSignalled);
			this.hub.Start();
		}
		else
		{
			this.sequence.Dispose();
			this.sequence = null;
		}
	}

	private void OnStepSignalled(int value)
	{
		this.NextStep();
	}

	/// <summary>
	/// Ends the running interaction.
	/// </summary>
	private void StopSequence()
	{
		IEnumerator<IEventHub> running = this.sequence;
		this.sequence = null;
		this.NextStep();
		if (running != null)
		{
			running.Dispose();
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		this.Focus();
		base.OnMouseDown(e);
	}

	protected override bool IsInputKey(Keys keyData)
	{
		return true;
	}
}
