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
	/// <summary>True while the print area is being dragged.</summary>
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
	private bool panning;
	private Point panFrom;
	/// <summary>The snap marker, the grip at the cursor point and the guide lines through the pointer.</summary>
	private readonly PointHandle2 snapMarker = new PointHandle2(PointF.Empty);
	private readonly HandleShape grip = new HandleShape(PointF.Empty);
	private readonly CrosshairOverlay crosshair = new CrosshairOverlay { position = new Point(-1, -1) };

	/// <summary>
	/// The angle step of the line tools' option strip; 0 means free rotation.
	/// </summary>
	internal sealed class AngleStep
	{
		private readonly EditorHost host;

		public AngleStep(EditorHost host)
		{
			this.host = host;
		}

		public float GetAngleStep()
		{
			return this.host.LineCursor.GetSelectedValue();
		}

		/// <summary>
		/// Keeps the used step at the front of the strip's recent steps.
		/// </summary>
		public void SetChanged(bool changed)
		{
			this.host.LineCursor.CommitSelection(changed);
		}
	}

	/// <summary>
	/// The size of a drawing unit on paper.
	/// </summary>
	internal sealed class UnitMeasure
	{
		/// <summary>
		/// Drawing coordinates are paper millimetres.
		/// </summary>
		public float GetMillimetersPerUnit()
		{
			return 1f;
		}
	}

	/// <summary>
	/// The actions of the object-group dialog on the checked groups' shapes.
	/// </summary>
	internal sealed class GroupSound
	{
		private readonly EditorHost host;
		private bool ready;

		public GroupSound(EditorHost host)
		{
			this.host = host;
		}

		public bool IsReady()
		{
			return this.ready;
		}

		public void Prepare(bool enable)
		{
			this.ready = enable;
		}

		/// <summary>
		/// Removes the shapes from the drawing in one undoable step, as the delete key does.
		/// </summary>
		public bool PlayFor(List<IShape> shapes)
		{
			this.host.crt(new LayerPainter(shapes, this.host.GetStyleConfig(), true, this.host.jfw(), false));
			return shapes.Count > 0;
		}

		/// <summary>
		/// Removes the labels from the lines and polylines, which stay as plain shapes with the
		/// current line styles, in one undoable step; false when no shape has a plain form (points).
		/// </summary>
		public bool ChangeFor(List<IShape> shapes)
		{
			List<IShape> labels = shapes.FindAll(shape => shape is ArrowLine || shape is PolylineShape);
			if (labels.Count == 0)
			{
				return false;
			}
			Project project = this.host.GetProject();
			this.host.crt(new AddShapeCommand(this.host, labels, new LayoutOptions(false, false, project.CopiesAcross, project.CopiesDown), false, false));
			return true;
		}
	}

	internal readonly AngleStep AngleSettings;
	internal readonly UnitMeasure Measure = new UnitMeasure();
	internal readonly GroupSound Sound;
	private ColorMode printColorMode;

	/// <summary>
	/// Colour or monochrome of the printer; the view shows the drawing so while the print-area
	/// tool is in use.
	/// </summary>
	internal void SetPrintColorMode(ColorMode mode)
	{
		this.printColorMode = mode;
		this.Invalidate();
	}

	/// <summary>
	/// Whether "select all" is offered.
	/// </summary>
	internal static bool jft()
	{
		return true;
	}

	/// <summary>
	/// The move mode of the transform strip: sizes kept (Equal) when its lock cell is set, else
	/// scaled to the active layer (Preview). Never Move, the plain move the transform tool skips.
	/// </summary>
	internal MoveMode jfu()
	{
		return this.cqu.IsLocked() ? MoveMode.Equal : MoveMode.Preview;
	}

	/// <summary>
	/// Reloads the drawing's style set: the defaults, or its style file; false when the file
	/// cannot be read (the defaults are then put back).
	/// </summary>
	internal bool jgi()
	{
		ItemSequence document = this.GetItemSequence();
		StyleConfig style = this.GetStyleConfig();
		bool loaded = true;
		if (string.IsNullOrEmpty(document.StyleFilePath))
		{
			style.LoadDefaults(true);
		}
		else if (!style.LoadFromFile(true, document.IsSharedStyle, document.StyleFilePath, true))
		{
			style.ResetDefaults();
			loaded = false;
		}
		this.cqy.Refresh();
		this.cru(ActionKind.Full);
		return loaded;
	}

	/// <summary>
	/// Ends the running tool before a document-wide action; false while the print-area tool holds
	/// the canvas.
	/// </summary>
	internal bool cry()
	{
		if (this.crr)
		{
			return false;
		}
		ItemBase.DisposeSelected(this);
		return true;
	}

	/// <summary>Clears the hover highlights before a drag.</summary>
	internal void csh()
	{
		this.highlights.Clear();
		this.Invalidate();
	}

	/// <summary>Resets the canvas for a new drag: no preview, no cursor point.</summary>
	internal void csi()
	{
		this.previews.Clear();
		this.cursorPointSet = false;
		this.Invalidate();
	}

	/// <summary>Drops the transform preview and the selection after a reset.</summary>
	internal void csb()
	{
		this.previews.Clear();
		this.ClearSelection();
	}

	/// <summary>Redraws the transform preview after the strip's values changed.</summary>
	internal void csc()
	{
		this.cru(ActionKind.Overlay);
	}

	/// <summary>Ends the running session's temporary shapes.</summary>
	internal void jge()
	{
		this.ClearTemporary();
		this.IsCapturing = false;
	}

	/// <summary>Redraws everything after an import that is not reported.</summary>
	internal void csd()
	{
		this.cqy.Refresh();
		this.cru(ActionKind.Full);
	}

	/// <summary>Ends a creation preview.</summary>
	internal void EndPreview()
	{
		this.previews.Clear();
		this.overlays.Clear();
		this.Invalidate();
	}

	/// <summary>Starts an interaction session: nothing snapped, nothing previewed.</summary>
	internal void BeginSession()
	{
		this.IsSnapped = false;
		this.previews.Clear();
		this.Invalidate();
	}

	/// <summary>Takes the mouse for the running tool.</summary>
	internal void CaptureMouse()
	{
		this.IsCapturing = true;
		this.Capture = true;
	}

	/// <summary>Commits the value being typed in an option strip.</summary>
	internal void CommitPending()
	{
		this.Validate();
	}

	internal void CommitEdits()
	{
		this.Validate();
	}

	/// <summary>Shows the changed view settings.</summary>
	internal void ApplySettings()
	{
		this.RaiseWindowSettingEvents();
		this.cru(ActionKind.Full);
	}

	/// <summary>
	/// Brings shapes into view: zooms so their bounds fill the view and centres it on the point;
	/// with fit, the view is reset first.
	/// </summary>
	internal void crt(ICollection<IShape> shapes, PointF center, bool fit)
	{
		ViewportTransform v = this.GetDocument();
		if (fit)
		{
			v.ResetView();
		}
		PointF min = new PointF(float.MaxValue, float.MaxValue);
		PointF max = new PointF(float.MinValue, float.MinValue);
		using (Graphics g = this.CreateGraphics())
		{
			foreach (IShape shape in shapes)
			{
				shape.Drag(g, this, ref min, ref max);
			}
		}
		if (min.X <= max.X && min.Y <= max.Y)
		{
			Size paper = v.GetViewSize();
			v.SetZoom(Math.Min(paper.Width / Math.Max(max.X - min.X, 1f), paper.Height / Math.Max(max.Y - min.Y, 1f)));
		}
		PointF now = v.ViewPointToDocument(new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2));
		PointF origin = v.GetOrigin();
		v.SetOrigin(new PointF(origin.X + center.X - now.X, origin.Y + center.Y - now.Y));
		this.cru(ActionKind.Full);
	}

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
			// Back at the normal cursor a transform is placed or dropped: its preview ends.
			if (value == CursorMode.Normal)
			{
				this.previews.Clear();
			}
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
	/// Drawing units per millimetre, the unit of the option strips' lengths.
	/// </summary>
	internal float GetUnitScale()
	{
		return 1f / this.Measure.GetMillimetersPerUnit();
	}

	/// <summary>
	/// Whether points snap to the shapes' points: while the Ctrl key is held.
	/// </summary>
	internal bool IsSnapEnabled()
	{
		return (Control.ModifierKeys & Keys.Control) == Keys.Control;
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

	/// <summary>Hides the snap marker and drops the temporary shapes a tool showed.</summary>
	internal void csl()
	{
		if (this.overlays.Count > 0)
		{
			this.overlays.Clear();
			this.Invalidate();
		}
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
			this.Invalidate();
		}
	}

	internal void ClearSelection()
	{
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
		e.Graphics.Clear(this.BackColor);
		Rectangle paper = v.RectangleToRoundedView(v.GetPageBounds());
		using (SolidBrush brush = new SolidBrush(this.GetStyleConfig().BackgroundColor))
		{
			e.Graphics.FillRectangle(brush, paper);
		}
		e.Graphics.DrawRectangle(Pens.Black, paper);
		this.PaintGrid(e.Graphics, v);
		Canvas canvas = new Canvas(e.Graphics, this);
		try
		{
			Vector2 offset = new Vector2(0f, 0f);
			DrawMode2 mode = DrawMode2.Normal;
			if (this.currentTool != null && this.currentTool == this.coq && this.coq.IsItemSelected())
			{
				mode = this.printColorMode == ColorMode.Monochrome ? DrawMode2.PrintMonochrome : DrawMode2.PrintColor;
			}
			canvas.Prepare();
			foreach (IShape shape in this.GetItemSequence().GetTertiaryItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, mode, offset);
			}
			foreach (IShape shape in this.GetItemSequence().GetItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, mode, offset);
			}
			foreach (IShape shape in this.GetItemSequence().GetSecondaryItems(ItemFilter.Visible))
			{
				shape.Attach(canvas, this, mode, offset);
			}
			foreach (IShape shape in this.selection)
			{
				shape.Attach(canvas, this, DrawMode2.Selected, offset);
			}
			foreach (IShape shape in this.highlights)
			{
				shape.Attach(canvas, this, DrawMode2.Highlight, offset);
			}
			// A shape under a transform shows its moved copy only in the secondary pass; while it is
			// being placed, the copy follows the pointer from the grip, where the click puts it.
			Vector2 shift = offset;
			if (this.cursorMode == CursorMode.Placing && this.crosshair.position.X >= 0)
			{
				PointF at = v.ViewPointToDocument(this.crosshair.position);
				shift = new Vector2(at.X - this.cursorPoint.X, at.Y - this.cursorPoint.Y);
			}
			foreach (IShape shape in this.previews)
			{
				shape.Attach(canvas, this, DrawMode2.Secondary, shift);
			}
			foreach (IShape shape in this.overlays)
			{
				shape.Attach(canvas, this, DrawMode2.Editing, offset);
			}
			// The printed area of the print-area tool.
			if (mode != DrawMode2.Normal)
			{
				e.Graphics.DrawRectangle(Pens.Blue, v.RectangleToRoundedView(this.coq.GetBounds()));
			}
			if (this.cursorPointSet)
			{
				this.grip.anchor = this.cursorPoint;
				this.grip.Attach(canvas, this, DrawMode2.Normal, offset);
			}
			if (this.IsSnapped)
			{
				this.snapMarker.Position = this.SnapState.Location;
				this.snapMarker.Attach(canvas, this, DrawMode2.Normal, offset);
			}
			if (this.GetProject().ShowRulers)
			{
				this.crosshair.Attach(canvas, this, DrawMode2.Normal, offset);
			}
		}
		finally
		{
			((IDisposable)canvas).Dispose();
		}
		PenSpec.ClearCache();
		CachedColorBrush.ClearCache();
		FontSpec.ClearCache();
	}

	/// <summary>
	/// Grid lines every GridSpacing drawing units over the paper, while Project shows the grid and
	/// the lines stay at least two pixels apart.
	/// </summary>
	private void PaintGrid(Graphics g, ViewportTransform v)
	{
		Project project = this.GetProject();
		float spacing = project.GridSpacing;
		if (!project.ShowGrid || spacing <= 0f || spacing / v.GetFitScale() < 2f)
		{
			return;
		}
		RectangleF page = v.GetPageBounds();
		using (Pen pen = new Pen(this.GetStyleConfig().GridColor))
		{
			for (float x = (float)Math.Ceiling(page.Left / spacing) * spacing; x <= page.Right; x += spacing)
			{
				g.DrawLine(pen, v.ToRoundedViewPoint(new PointF(x, page.Top)), v.ToRoundedViewPoint(new PointF(x, page.Bottom)));
			}
			for (float y = (float)Math.Ceiling(page.Top / spacing) * spacing; y <= page.Bottom; y += spacing)
			{
				g.DrawLine(pen, v.ToRoundedViewPoint(new PointF(page.Left, y)), v.ToRoundedViewPoint(new PointF(page.Right, y)));
			}
		}
	}

	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (this.ClientSize.Width > 0 && this.ClientSize.Height > 0)
		{
			this.GetDocument().SetPageSize(this.ClientSize);
		}
		this.Invalidate();
	}

	/// <summary>
	/// A step of the host's own cursor modes: shows its cursor while started and signals on a
	/// mouse click on the canvas.
	/// </summary>
	private sealed class CursorHub : IEventHub
	{
		private readonly EditorHost host;
		private readonly Cursor cursor;
		private ValueChangedHandler handlers;

		public CursorHub(EditorHost host, Cursor cursor)
		{
			this.host = host;
			this.cursor = cursor;
		}

		public void Subscribe(ValueChangedHandler handler)
		{
			this.handlers += handler;
		}

		public void ClearHandlers()
		{
			this.handlers = null;
		}

		public void Start()
		{
			this.host.Cursor = this.cursor;
			this.host.MouseClick += this.OnMouseClick;
		}

		public void Stop()
		{
			this.host.MouseClick -= this.OnMouseClick;
			this.host.jga();
		}

		private void OnMouseClick(object sender, MouseEventArgs e)
		{
			ValueChangedHandler handler = this.handlers;
			if (handler != null)
			{
				handler((int)e.Button);
			}
		}
	}

	/// <summary>The hub of the normal cursor mode.</summary>
	internal IEventHub __n33e433e987055174c4ec2ad6()
	{
		return new CursorHub(this, Cursors.Default);
	}

	/// <summary>The hub of cursor mode ぎ.</summary>
	internal IEventHub __n38af2558ef738a26216fa88a()
	{
		return new CursorHub(this, Cursors.Cross);
	}

	/// <summary>The hub of cursor modes さ and け.</summary>
	internal IEventHub __n0d7eb5a855f812df349db103()
	{
		return new CursorHub(this, Cursors.SizeAll);
	}

	/// <summary>The hub of cursor mode き.</summary>
	internal IEventHub __nb483ecb7f2457a406b4311bb()
	{
		return new CursorHub(this, Cursors.Hand);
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
		if (e.Button == MouseButtons.Middle)
		{
			this.panFrom = e.Location;
			this.panning = true;
		}
		base.OnMouseDown(e);
	}

	/// <summary>
	/// Dragging with the middle button pans the view: the drawing follows the pointer.
	/// </summary>
	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (this.panning)
		{
			this.GetDocument().ShiftOrigin(new IntPoint(this.panFrom.X - e.X, this.panFrom.Y - e.Y));
			this.panFrom = e.Location;
			this.cru(ActionKind.Redraw);
		}
		this.crosshair.position = e.Location;
		if (this.GetProject().ShowRulers)
		{
			this.Invalidate();
		}
		// Mono with no window manager leaves the focus, which the wheel follows, on a closed dialog;
		// the pointer over the drawing takes it back.
		if (!this.FindForm().ContainsFocus && Type.GetType("Mono.Runtime") != null)
		{
			this.Focus();
		}
		base.OnMouseMove(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		this.crosshair.position = new Point(-1, -1);
		this.Invalidate();
		base.OnMouseLeave(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Middle)
		{
			this.panning = false;
		}
		base.OnMouseUp(e);
	}

	protected override bool IsInputKey(Keys keyData)
	{
		return true;
	}
}
