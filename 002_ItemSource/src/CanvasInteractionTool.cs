/*
 * Runs a canvas tool that draws new lines and polylines and edits the vertices, corners and labels
 * of existing ones. The `phase` field drives everything: BeginDraw, the right-click menu handlers
 * and HandleKeyInput move it between values, while HandleMouseMove and HandleKeyInput dispatch on
 * it. Per-gesture data lives in the mutable `dragState` struct. While drawing or extending,
 * SnapPoint constrains each pointer position and writes it into a temporary LineShape or
 * PathShape. ShowContextMenu hit-tests shapes, takes a reference on the chosen one in
 * `selectedShape`, records the hit indices and builds the menu whose handlers start an edit phase
 * or issue a command. EndEdit and ReleaseResources return to Idle and release whatever shapes the
 * tool still holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

//ラインの頂点移動コマンド
internal partial class CanvasInteractionTool : ItemBase
{
	/// <summary>
	/// Set once in the constructor from the runtime type. It picks polyline drawing over
	/// single-segment drawing in BeginDraw, the default cursor control, and the status text EndEdit
	/// shows.
	/// </summary>
	private readonly bool isLineMode;
	//コンテキストメニュー
	private ContextMenuStrip pointMenu;
	/// <summary>
	/// Created once and reused. ShowContextMenu clears the menu and re-adds only the items that
	/// apply to the current hit, setting Enabled on each item as it goes.
	/// </summary>
	private ToolStripMenuItem copyItem, mirrorItem, editItem, removeItem, fitItem, splitItem, joinItem, fillItem, propertiesItem, selectItem;
	/// <summary>
	/// Shape chosen by the last right-click. ShowContextMenu calls AddRef on it; EndEdit,
	/// HandleEditShapeClick, ReleaseResources or the next right-click release it and set it to
	/// null.
	/// </summary>
	private IShape selectedShape;
	/// <summary>
	/// A struct held in a field, so it is always mutated through this.dragState.x. Copying it into
	/// a local and editing the copy would leave the tool's state unchanged.
	/// </summary>
	private DragState dragState;
	/// <summary>
	/// Extra candidates passed to Host.TrySnap. It is cleared whenever the active shape changes and
	/// trimmed by one when OnBeforeRedo drops a path vertex. Code checks it for null before
	/// clearing or trimming it.
	/// </summary>
	private List<PointF> snapPoints;
	/// <summary>
	/// Starts at Idle because Idle is the enum's first member and therefore its default value.
	/// </summary>
	private EditPhase phase;
	/// <summary>
	/// Control whose selected value SnapPoint uses as its angle step. Its Commit availability is
	/// toggled while an edit runs.
	/// </summary>
	private CellStripControl currentCursor;
	/// <summary>
	/// Guards HandleControlKeyDown so that key auto-repeat does not re-snap on every repeated
	/// KeyDown.
	/// </summary>
	private bool controlHeld;

	/// <summary>
	/// Clears the drag state, picks the default cursor control the same way SetCurrentCursor(null)
	/// does, builds the reusable menu items, and registers cleanup to run on dispose.
	/// </summary>
	protected CanvasInteractionTool(EditorHost host, string name, int id)
		: base(host, name, id)
	{
		this.dragState.activeShape = null;
		this.dragState.tempLine = null;
		this.dragState.tempPolyline = null;
		this.dragState.prevLength = 0f;
		this.dragState.nextLength = 0f;
		// Decided by runtime type, so every instance of the line-mode subclass draws polylines and
		// every other instance draws single segments.
		this.isLineMode = this is LineModeTool;

		if (this.isLineMode)
		{
			this.currentCursor = this.Host.LineCursor;
		}
		else
		{
			this.currentCursor = this.Host.PointCursor;
		}

		// コンテキストメニューを生成
		this.pointMenu = new ContextMenuStrip();
		// When the menu is dismissed without an item click, HandleMenuClosed clears the preview
		// that ShowContextMenu left drawn.
		this.pointMenu.Closed += this.HandleMenuClosed;
		// Click wiring, which the handlers rely on: copy→HandleRotateMenuClick,
		// mirror→HandleAlignMenuClick, edit→HandleEditShapeClick, remove→HandleCreateClick, fit
		// and join→HandleDeleteClick, split→HandleCopyClick, fill→HandleSelectInTreeClick,
		// properties→HandleAddShapeClick, select→HandleMoveClick.
		this.copyItem = new ToolStripMenuItem();
		this.copyItem.Text = StringResourceLoader.LookupString(-622426327);
		this.copyItem.Click += this.HandleRotateMenuClick;
		this.mirrorItem = new ToolStripMenuItem();
		this.mirrorItem.Text = StringResourceLoader.LookupString(-622426314);
		this.mirrorItem.Click += this.HandleAlignMenuClick;
		this.editItem = new ToolStripMenuItem();
		this.editItem.Text = StringResourceLoader.LookupString(-622426361);
		this.editItem.Click += this.HandleEditShapeClick;
		this.removeItem = new ToolStripMenuItem();
		this.removeItem.Text = StringResourceLoader.LookupString(-622426696);
		this.removeItem.Click += this.HandleCreateClick;
		this.fitItem = new ToolStripMenuItem();
		this.fitItem.Text = StringResourceLoader.LookupString(-622426743);
		this.fitItem.Click += this.HandleDeleteClick;
		this.splitItem = new ToolStripMenuItem();
		this.splitItem.Text = StringResourceLoader.LookupString(-622426726);
		this.splitItem.Click += this.HandleCopyClick;
		this.joinItem = new ToolStripMenuItem();
		this.joinItem.Text = StringResourceLoader.LookupString(-622426643);
		this.joinItem.Click += this.HandleDeleteClick;
		this.fillItem = new ToolStripMenuItem();
		this.fillItem.Text = StringResourceLoader.LookupString(-622458156);
		this.fillItem.Click += this.HandleSelectInTreeClick;
		this.propertiesItem = new ToolStripMenuItem();
		this.propertiesItem.Text = StringResourceLoader.LookupString(-622430841);
		this.propertiesItem.Click += this.HandleAddShapeClick;
		this.selectItem = new ToolStripMenuItem();
		this.selectItem.Text = StringResourceLoader.LookupString(-622426688);
		this.selectItem.Click += this.HandleMoveClick;

		// ReleaseResources runs on dispose and drops any shape references the tool still holds.
		this.AddDisposed(this.ReleaseResources);
	}


	/// <summary>
	/// Enters RotatingLabel for an AnnotationLabel. It sets the label's secondary angle from the
	/// label's text point toward the current cursor, then lets HandleMouseMove keep updating that
	/// angle. Any other shape type returns at once with nothing changed.
	/// </summary>
	private void HandleRotateMenuClick(object sender, EventArgs e)
	{
		AnnotationLabel label = this.selectedShape as AnnotationLabel;
		if (label == null)
		{
			return;
		}
		// Puts the label into editing mode and sets its handle display to Single. The method used
		// for that depends on whether the label is an ArrowLine or a PolylineShape.
		label.SetMode(Bounds2.Editing);

		ArrowLine arrow = label as ArrowLine;
		PolylineShape polyline = label as PolylineShape;
		if (arrow != null)
		{
			arrow.SetPointMode(HandleMode.Single);
		}
		else if (polyline != null)
		{
			polyline.SetStyle(HandleMode.Single);
		}

		this.Host.ClearPreview();

		PointF textPoint;
		bool forward = label.TryGetTextPoint(out textPoint);
		// Cursor.Position is in screen coordinates. PointToClient turns it into host client
		// coordinates, the same space as e.Location, which the mouse-move path passes to the same
		// call.
		float ang = this.Host.GetDocument().GetAngleDegrees(textPoint, this.Host.PointToClient(Cursor.Position), this.Host.GetProject().IsGrayscale);
		// When TryGetTextPoint reports false, the angle is turned half a turn and wrapped back
		// into [0, 360). For example, 270 becomes 450 and then 90.
		if (forward == false)
		{
			ang += 180;
			if (ang >= 360)
			{
				ang -= 360;
			}
		}

		label.SetEditing(false);
		label.SetEditing(true);
		label.SetSecondaryAngle(ang);
		label.Visibility = HandleMode.None;

		// Makes the label the active shape without releasing it, so the RotatingLabel case in
		// HandleMouseMove can find it through dragState.activeShape.
		this.SetSelectedShape(label, false);

		this.phase = EditPhase.RotatingLabel;
		this.Host.cru(EditorHost.ActionKind.Overlay);

		// Commit input and the other tools are switched off for the rest of the rotation. EndEdit
		// turns the tools back on.
		this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);

		this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426339));
		this.Host.Tools.SetToolsEnabled(false);
		this.Host.jga();
	}

	/// <summary>
	/// Same setup as the rotate handler, but enters MovingLabel. Later mouse moves feed the
	/// document point to SetSecondaryPosition instead of computing an angle.
	/// </summary>
	private void HandleAlignMenuClick(object sender, EventArgs e)
	{
		AnnotationLabel label = this.selectedShape as AnnotationLabel;
		if (label == null)
		{
			return;
		}
		label.SetMode(Bounds2.Editing);

		ArrowLine arrow = label as ArrowLine;
		PolylineShape polyline = label as PolylineShape;
		if (arrow != null)
		{
			arrow.SetPointMode(HandleMode.Single);
		}
		else if (polyline != null)
		{
			polyline.SetStyle(HandleMode.Single);
		}

		this.Host.ClearPreview();

		// Warps the pointer onto the label's position, converted to a rounded view point and then
		// to screen coordinates. This makes the first drag move start from where the label already
		// is.
		Cursor.Position = this.Host.PointToScreen(this.Host.GetDocument().ToRoundedViewPoint(label.GetPosition()));
		label.SetEditing(false);
		label.SetEditing(true);
		label.Visibility = HandleMode.None;

		this.SetSelectedShape(label, false);

		this.phase = EditPhase.MovingLabel;
		this.Host.cru(EditorHost.ActionKind.Overlay);

		this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);

		this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426280));
		this.Host.Tools.SetToolsEnabled(false);
		this.Host.jga();
	}

	/// <summary>
	/// Opens SheetSettingsForm for the selected shape. The LayoutOptions are built from whichever
	/// of the four shape types the first successful cast matches. After the dialog closes, the
	/// method releases the selection and ends the edit.
	/// </summary>
	private void HandleEditShapeClick(object sender, EventArgs e)
	{
		if (this.selectedShape == null)
		{
			return;
		}
		// Only the active preview shape is cleared here. selectedShape keeps its reference until
		// the dialog has closed.
		this.SetSelectedShape((IShape)null, false);
		this.Host.cru(EditorHost.ActionKind.Overlay);

		LayoutOptions dimStyle = null;
		LineShape2 line = this.selectedShape as LineShape2;
		PolylineShape2 polyline = this.selectedShape as PolylineShape2;
		ArrowLine arc3p = this.selectedShape as ArrowLine;
		PolylineShape arc3pC = this.selectedShape as PolylineShape;
		if (arc3pC != null)
		{
			dimStyle = new LayoutOptions(true, arc3pC.IsLooped(), arc3pC.GetReference(), true, arc3pC.Alignment);
		}
		else if (arc3p != null)
		{
			dimStyle = new LayoutOptions(false, false, arc3p.GetReference(), true, arc3p.Alignment);
		}
		else if (polyline != null)
		{
			dimStyle = new LayoutOptions(true, polyline.GetClosed(), polyline.FirstIndex(), polyline.SecondIndex());
		}
		else if (line != null)
		{
			dimStyle = new LayoutOptions(false, false, line.FirstIndex(), line.SecondIndex());
		}
		else
		{
			// A shape of none of the four types returns here without a dialog. Phase and
			// selectedShape are left as they are.
			return;
		}
		dimStyle.Enabled = false;

		using (SheetSettingsForm dialog = new SheetSettingsForm(this.Host, new IShape[] { this.selectedShape }, dimStyle))
		{
			dialog.ShowDialog();
		}
		// Releasing and nulling selectedShape before EndEdit means EndEdit's own release block is
		// skipped for this shape.
		if (this.selectedShape != null)
		{
			this.selectedShape.Release();
			this.selectedShape = null;
		}
		this.EndEdit(false);
		this.Host.cru(EditorHost.ActionKind.Full);
	}

	/// <summary>
	/// Prepares to extend an open shape from one of its ends. pointIndex becomes the insertion
	/// position: for a two-point shape, index 1 becomes 2; for an open polyline with N points,
	/// index N-1 becomes N. Index 0 is kept. Any inner vertex, or a closed shape, returns early.
	/// </summary>
	private void HandleCreateClick(object sender, EventArgs e)
	{
		LineShape2 line = this.selectedShape as LineShape2;
		PolylineShape2 polyline = this.selectedShape as PolylineShape2;
		ArrowLine arc3p = this.selectedShape as ArrowLine;
		PolylineShape arc3pC = this.selectedShape as PolylineShape;
		// If nothing is selected, the edit ends with a full redraw.
		if (this.selectedShape == null)
		{
			this.EndEdit(true);
			return;
		}

		// Taken from the host snap state. ShowContextMenu set that state when it snapped to the
		// vertex under the click, and the menu only offers this item while that snap holds.
		PointF ptBase = this.Host.SnapState.Location;

		this.selectedShape.SetMode(Bounds2.Editing);
		this.selectedShape.SetEditing(false);

		if (arc3p != null)
		{
			if (this.dragState.pointIndex == 1)
			{
				this.dragState.pointIndex = 2;
			}
			else
			{
				if (this.dragState.pointIndex != 0)
				{
					return;
				}
			}
		}
		else if (arc3pC != null && arc3pC.IsLooped() == false)
		{
			// Example: a 4-point open polyline clicked at vertex 3 gets pointIndex 4, so the new
			// point goes after the current end.
			if (this.dragState.pointIndex == arc3pC.GetPoints().Count - 1)
			{
				this.dragState.pointIndex = arc3pC.GetPoints().Count;
			}
			else if (this.dragState.pointIndex != 0)
			{
				return;
			}
		}
		else if (line != null)
		{
			if (this.dragState.pointIndex == 1)
			{
				this.dragState.pointIndex = 2;
			}
			else
			{
				if (this.dragState.pointIndex != 0)
				{
					return;
				}
			}
		}
		else if (polyline != null && polyline.GetClosed() == false)
		{
			if (this.dragState.pointIndex == polyline.GetPoints().Count - 1)
			{
				this.dragState.pointIndex = polyline.GetPoints().Count;
			}
			else if (this.dragState.pointIndex == 0)
			{
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}

		this.selectedShape.Bind(this.Host);
		this.currentCursor.IsAttached();
		this.Host.ClearPreview();

		// A zero-length temporary segment starting at the end vertex. segmentIndex -2 tells
		// SnapPoint to use this line's moved start as the base and to write each new position into
		// its moved end.
		this.dragState.tempLine = new LineShape(Color.Empty, ptBase, ptBase);
		this.dragState.segmentIndex = -2;
		// Passing commit true makes SetSelectedShape call Release on the temporary line after
		// handing it to crx.
		this.SetSelectedShape(this.dragState.tempLine, true);
		this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);
		this.Host.Tools.SetToolsEnabled(false);

		this.phase = EditPhase.Extending;
		// Clears earlier snap candidates so the first SnapPoint call below starts from an empty
		// list.
		if (this.snapPoints != null)
		{
			this.snapPoints.Clear();
		}
		// phase is already Extending and the temporary line is active, so SnapPoint does not take
		// its early exit here.
		this.SnapPoint(ref ptBase, this.Host.IsSnapEnabled());

		Cursor.Position = this.Host.PointToScreen(this.Host.GetDocument().ToRoundedViewPoint(ptBase));
		this.Host.cru(EditorHost.ActionKind.Overlay);
		this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426675));
	}

	/// <summary>
	/// Enters Adjusting, in which the mouse slides one end vertex along the line of its end
	/// segment. anchorStart is the fixed neighbour, anchorEnd is the vertex being moved, and
	/// segmentIndex is that vertex's index. Inner vertices and closed polylines return without
	/// starting.
	/// </summary>
	private void HandleMoveClick(object sender, EventArgs e)
	{
		LineShape2 line = this.selectedShape as LineShape2;
		PolylineShape2 polyline = this.selectedShape as PolylineShape2;
		ArrowLine arc3p = this.selectedShape as ArrowLine;
		PolylineShape arc3pC = this.selectedShape as PolylineShape;
		if (this.selectedShape == null)
		{
			this.EndEdit(true);
			return;
		}

		this.selectedShape.SetMode(Bounds2.Editing);
		this.selectedShape.SetEditing(false);

		// A two-point shape moves the vertex that was clicked (pointIndex 0 or 1). The anchors are
		// swapped so that anchorEnd is always the moving point.
		if (arc3p != null)
		{
			if (this.dragState.pointIndex == 0)
			{
				this.dragState.anchorStart = arc3p.GetEndPoint();
				this.dragState.anchorEnd = arc3p.GetStartPoint();
			}
			else if (this.dragState.pointIndex == 1)
			{
				this.dragState.anchorStart = arc3p.GetStartPoint();
				this.dragState.anchorEnd = arc3p.GetEndPoint();
			}
			else
			{
				return;
			}
			this.dragState.segmentIndex = this.dragState.pointIndex;
			arc3p.SetPointMode(HandleMode.None);
			arc3p.Visibility = HandleMode.Both;
		}
		else if (arc3pC != null && arc3pC.IsLooped() == false)
		{
			arc3pC.SetStyle(HandleMode.Single);
			arc3pC.Visibility = HandleMode.Both;

			int cornerIndex = -1;
			// A two-point polyline has only segment 0, so otherIndex is forced to 0 and the
			// clicked vertex decides which end moves.
			if (arc3pC.GetPoints().Count == 2)
			{
				this.dragState.otherIndex = 0;
				if (this.dragState.pointIndex == 0)
				{
					this.dragState.segmentIndex = 0;
					this.dragState.anchorStart = arc3pC.GetPoints()[1];
					this.dragState.anchorEnd = arc3pC.GetPoints()[0];
				}
				else if (this.dragState.pointIndex == 1)
				{
					this.dragState.segmentIndex = 1;
					this.dragState.anchorStart = arc3pC.GetPoints()[0];
					this.dragState.anchorEnd = arc3pC.GetPoints()[1];
				}
				else
				{
					return;
				}
				arc3pC.GetStyles()[0] = HandleMode.None;
			}
			else
			{
				// For longer polylines the hit segment decides, not the clicked vertex. Segment 0
				// moves vertex 0; the last segment (index Count-2) moves vertex Count-1. Example:
				// with 5 points and otherIndex 3, segmentIndex is 4, the anchors are points 3 and
				// 4, and cornerIndex is 3.
				if (this.dragState.otherIndex == 0)
				{
					this.dragState.segmentIndex = 0;
					cornerIndex = 1;
					arc3pC.GetStyles()[0] = HandleMode.None;
					this.dragState.anchorStart = arc3pC.GetPoints()[1];
					this.dragState.anchorEnd = arc3pC.GetPoints()[0];
				}
				else if (this.dragState.otherIndex == arc3pC.GetPoints().Count - 2)
				{
					this.dragState.segmentIndex = arc3pC.GetPoints().Count - 1;
					cornerIndex = arc3pC.GetPoints().Count - 2;
					arc3pC.GetStyles()[arc3pC.GetPoints().Count - 2] = HandleMode.None;
					this.dragState.anchorStart = arc3pC.GetPoints()[this.dragState.segmentIndex - 1];
					this.dragState.anchorEnd = arc3pC.GetPoints()[this.dragState.segmentIndex];
				}
				else
				{
					return;
				}
			}

			// cornerIndex is -1 for two-point shapes. Otherwise it names the vertex next to the
			// moving end. If that vertex has a rounded corner, its radius is kept in handleLength
			// so ConstrainToAngle can re-apply it after each move.
			PointCollection.SegmentData segment = null;
			if (cornerIndex > 0)
			{
				segment = arc3pC.GetPointAt(cornerIndex);
			}
			if (segment == null)
			{
				this.dragState.handleLength = 0;
			}
			else
			{
				this.dragState.handleLength = segment.GetRadius();

				// Hides the handles of the corner and of both segments touching it while the
				// vertex moves.
				arc3pC.GetStyleTable()[cornerIndex] = HandleMode.None;
				arc3pC.GetStyles()[cornerIndex] = HandleMode.None;
				arc3pC.GetStyles()[cornerIndex - 1] = HandleMode.None;

				// Arc parameters for that corner, computed from the points as they stand before
				// the move.
				this.dragState.pointInfo = PointCollection.ComputeArc(cornerIndex, arc3pC.GetPoints());
			}
		}
		else if (line != null)
		{
			if (this.dragState.pointIndex == 0)
			{
				this.dragState.anchorStart = line.EndPoint();
				this.dragState.anchorEnd = line.StartPoint();
			}
			else if (this.dragState.pointIndex == 1)
			{
				this.dragState.anchorStart = line.StartPoint();
				this.dragState.anchorEnd = line.EndPoint();
			}
			else
			{
				return;
			}
			this.dragState.segmentIndex = this.dragState.pointIndex;
			// Sets the line's handle display to None before dragging starts. segmentIndex 0 or 1
			// later picks ControlPointA or ControlPointB.
			line.Anchor(HandleMode.None);
		}
		else if (polyline != null && polyline.GetClosed() == false)
		{
			polyline.SetArrowHead(HandleMode.Single);

			int cornerIndex = -1;
			if (polyline.GetPoints().Count == 2)
			{
				this.dragState.otherIndex = 0;
				if (this.dragState.pointIndex == 0)
				{
					this.dragState.segmentIndex = 0;
					this.dragState.anchorStart = polyline.GetPoints()[1];
					this.dragState.anchorEnd = polyline.GetPoints()[0];
				}
				else if (this.dragState.pointIndex == 1)
				{
					this.dragState.segmentIndex = 1;
					this.dragState.anchorStart = polyline.GetPoints()[0];
					this.dragState.anchorEnd = polyline.GetPoints()[1];
				}
				else
				{
					return;
				}
				polyline.GetArrowHeads()[0] = HandleMode.None;
			}
			else
			{
				if (this.dragState.otherIndex == 0)
				{
					this.dragState.segmentIndex = 0;
					cornerIndex = 1;
					polyline.GetArrowHeads()[0] = HandleMode.None;
					this.dragState.anchorStart = polyline.GetPoints()[1];
					this.dragState.anchorEnd = polyline.GetPoints()[0];
				}
				else if (this.dragState.otherIndex == polyline.GetPoints().Count - 2)
				{
					this.dragState.segmentIndex = polyline.GetPoints().Count - 1;
					cornerIndex = polyline.GetPoints().Count - 2;
					polyline.GetArrowHeads()[polyline.GetPoints().Count - 2] = HandleMode.None;
					this.dragState.anchorStart = polyline.GetPoints()[this.dragState.segmentIndex - 1];
					this.dragState.anchorEnd = polyline.GetPoints()[this.dragState.segmentIndex];
				}
				else
				{
					return;
				}
			}

			PointCollection.SegmentData segment = null;
			if (cornerIndex > 0)
			{
				segment = polyline.GetPoint(cornerIndex);
			}
			if (segment == null)
			{
				this.dragState.handleLength = 0;
			}
			else
			{
				this.dragState.handleLength = segment.GetRadius();

				polyline.GetArrowTails()[cornerIndex] = HandleMode.None;
				polyline.GetArrowHeads()[cornerIndex] = HandleMode.None;
				polyline.GetArrowHeads()[cornerIndex - 1] = HandleMode.None;

				this.dragState.pointInfo = PointCollection.ComputeArc(cornerIndex, polyline.GetPoints());
			}
		}
		else
		{
			return;
		}

		this.selectedShape.Bind(this.Host);
		this.currentCursor.IsAttached();
		this.Host.ClearPreview();

		this.SetSelectedShape(this.selectedShape, false);
		this.Host.Tools.SetToolsEnabled(false);
		this.phase = EditPhase.Adjusting;
		// Direction in radians from the fixed anchor to the moving vertex. For example,
		// anchorStart (0,0) and anchorEnd (0,10) give π/2. ConstrainToAngle projects every later
		// pointer position onto this direction.
		this.dragState.baseAngle = Math.Atan2(this.dragState.anchorEnd.Y - this.dragState.anchorStart.Y, this.dragState.anchorEnd.X - this.dragState.anchorStart.X);
		// Puts the pointer on the moving vertex, so the first projected position matches the
		// vertex's current location.
		Cursor.Position = this.Host.PointToScreen(this.Host.GetDocument().ToRoundedViewPoint(this.dragState.anchorEnd));
		this.Host.cru(EditorHost.ActionKind.Overlay);
		this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426675));
	}

	/// <summary>
	/// Starts rounding the corner at pointIndex. It requires HasCorner, hides the handles of the
	/// corner and its two neighbouring segments, and computes the arc parameters. It sets an
	/// initial radius, then enters Rounding so that mouse moves or key input can adjust the radius.
	/// </summary>
	private void HandleDeleteClick(object sender, EventArgs e)
	{
		PolylineShape2 polyline = this.selectedShape as PolylineShape2;
		PolylineShape polyarc = this.selectedShape as PolylineShape;
		PointCollection vertL;
		if (polyline != null)
		{
			if (polyline.HasCorner(this.dragState.pointIndex) == false)
			{
				return;
			}

			polyline.SetEditing(false);
			polyline.SetEditing(true);
			polyline.SetMode(Bounds2.Editing);

			vertL = polyline.GetControlPoints();
			polyline.GetArrowTails()[this.dragState.pointIndex] = HandleMode.None;
			polyline.GetArrowHeads()[this.dragState.pointIndex] = HandleMode.None;
			// At vertex 0 the segment before the corner is the last one, so the index wraps to
			// Count-1.
			if (this.dragState.pointIndex == 0)
			{
				polyline.GetArrowHeads()[vertL.Count - 1] = HandleMode.None;
			}
			else
			{
				polyline.GetArrowHeads()[this.dragState.pointIndex - 1] = HandleMode.None;
			}
		}
		else if (polyarc != null)
		{
			if (polyarc.HasCorner(this.dragState.pointIndex) == false)
			{
				return;
			}

			polyarc.SetEditing(false);
			polyarc.SetEditing(true);
			polyarc.SetMode(Bounds2.Editing);

			vertL = polyarc.GetSelectedPoints();
			polyarc.GetStyleTable()[this.dragState.pointIndex] = HandleMode.None;
			polyarc.GetStyles()[this.dragState.pointIndex] = HandleMode.None;
			if (this.dragState.pointIndex == 0)
			{
				polyarc.GetStyles()[vertL.Count - 1] = HandleMode.None;
			}
			else
			{
				polyarc.GetStyles()[this.dragState.pointIndex - 1] = HandleMode.None;
			}
			polyarc.Visibility = HandleMode.None;
		}
		else
		{
			return;
		}

		this.Host.ClearPreview();
		this.dragState.pointInfo = PointCollection.ComputeArc(this.dragState.pointIndex, vertL);
		// A NaN scale means no arc can be built at this corner. An error box is shown and the
		// method returns without changing phase.
		if (float.IsNaN(this.dragState.pointInfo.scale))
		{
			MessageBox.Show(StringResourceLoader.LookupString(-622427076), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		PointCollection.SegmentData triCV = vertL.GetOrCreateSegment(this.dragState.pointIndex);
		if (triCV == null)
		{
			MessageBox.Show(StringResourceLoader.LookupString(-622427065), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		// Passes RadiusControl to cqi.SetContent, the same call SetCurrentCursor uses for the
		// cursor control. EndEdit and Apply pass the cursor control back through SetCurrentCursor.
		this.Host.cqi.SetContent(this.Host.RadiusControl);
		// A selected value of 0 means a free radius: the arc is fitted through the pointer. A
		// nonzero value is a fixed radius scaled to document units. For example, value 2 with unit
		// scale 10 asks for radius 20. If the fit or the set fails, handleLength falls back to 0.
		if (this.Host.RadiusControl.GetSelectedValue() == 0)
		{
			PointF ptCnr = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
			if (triCV.FitThrough(this.dragState.pointInfo, ptCnr))
			{
				this.dragState.handleLength = triCV.GetRadius();
			}
			else
			{
				this.dragState.handleLength = 0;
			}
			this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426958));
		}
		else
		{
			float r = this.Host.RadiusControl.GetSelectedValue() * this.Host.GetUnitScale();
			if (triCV.TrySetRadius(this.dragState.pointInfo, r))
			{
				this.dragState.handleLength = triCV.GetRadius();
			}
			else
			{
				this.dragState.handleLength = 0;
			}
			// An exact float comparison with the largest radius the corner allows picks which
			// status message is shown.
			if (r == triCV.GetMaxRadius())
			{
				this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426899));
			}
			else
			{
				this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426922));
			}
		}

		// Makes the rounded shape the active one, so the Rounding branches in HandleMouseMove and
		// HandleKeyInput can find it.
		this.SetSelectedShape(this.selectedShape, false);
		this.phase = EditPhase.Rounding;
		this.Host.cru(EditorHost.ActionKind.Overlay);
	}

	/// <summary>
	/// Queues a ShapeCreation command that splits the selected shape at pointIndex, then returns to
	/// Idle without a full redraw.
	/// </summary>
	private void HandleCopyClick(object sender, EventArgs e)
	{
		this.Host.crt(new ShapeCreation(this.Host, this.selectedShape, ShapeCreation.Operation.SplitAtPoint, this.dragState.pointIndex, default(PointF), 0f, null));
		this.EndEdit(false);
	}

	/// <summary>
	/// Binds the selected shape, makes its owner the active value in cqy and expands the owner's
	/// parent, then ends the edit.
	/// </summary>
	private void HandleSelectInTreeClick(object sender, EventArgs e)
	{
		IShape lin = this.selectedShape;
		lin.Bind(this.Host);
		this.Host.cqy.SetActiveValue(this.selectedShape.GetOwner());
		this.selectedShape.GetOwner().Parent.Expand();

		this.currentCursor.IsAttached();

		this.EndEdit(false);
	}

	/// <summary>
	/// Builds LayoutOptions and queues an AddShapeCommand for the selected shape. With SnapToGrid
	/// on, the layout comes from the style configuration's primary path. Otherwise it comes from
	/// the project's CopiesAcross and CopiesDown values.
	/// </summary>
	private void HandleAddShapeClick(object sender, EventArgs e)
	{
		int maxCount;
		bool maxMode;
		LayoutOptions param;

		if (this.Host.GetProject().SnapToGrid)
		{
			// This count check only applies when TryCountItems succeeds and the shape's kind lacks
			// the Registered flag. A count of 30 or more shows an information box, formatted with
			// that same 30, and stops.
			maxMode = this.TryCountItems(out maxCount);
			if (maxMode)
			{
				if ((this.selectedShape.GetKind() & ShapeKind.Registered) == 0)
				{
					if (maxCount >= 30)
					{
						string msg = string.Format(StringResourceLoader.LookupString(-622444931), 30);
						MessageBox.Show(msg, StringResourceLoader.LookupString(-622444922), MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.EndEdit(false);
						return;
					}
				}
			}

			ViewSettings menAct = this.Host.GetStyleConfig().layout;
			param = new LayoutOptions(false, false, menAct.PrimaryPath, false, ContentAlignment.BottomLeft);
		}
		else
		{
			param = new LayoutOptions(false, false, this.Host.GetProject().CopiesAcross, this.Host.GetProject().CopiesDown);
		}

		this.Host.crt(new AddShapeCommand(this.Host, new IShape[] { this.selectedShape }, param, false, false));
		this.EndEdit(false);
	}

	/// <summary>
	/// Restores the default cursor control before passing the result of Interact to crt.
	/// </summary>
	protected override void Apply()
	{
		this.SetCurrentCursor((CellStripControl)null);
		this.Host.crt(this.Interact());
	}

	/// <summary>
	/// Null selects LineCursor or PointCursor according to isLineMode. Any other value is used as
	/// given. The chosen control is then handed to cqi.SetContent.
	/// </summary>
	private void SetCurrentCursor(CellStripControl cursor)
	{
		if (cursor == null)
		{
			if (this.isLineMode)
			{
				this.currentCursor = this.Host.LineCursor;
			}
			else
			{
				this.currentCursor = this.Host.PointCursor;
			}
		}
		else
		{
			this.currentCursor = cursor;
		}
		this.Host.cqi.SetContent(this.currentCursor);
	}

	/// <summary>
	/// Turns a raw document point into the point used for drawing or extending, writes it into the
	/// temporary shape, and returns true. A false return leaves the shapes untouched;
	/// HandleMouseMove treats it as a reason to end the edit. point may be replaced with the
	/// constrained value or with the last accepted point.
	/// </summary>
	private bool SnapPoint(ref PointF point, bool useSnap)
	{
		//.. 何も掴んでいない
		if (this.dragState.activeShape == null
			|| this.phase == EditPhase.Rounding
			|| this.phase == EditPhase.Adjusting)
		{
			return false;
		}

		PointF pt = point;
		if (useSnap)
		{
			// Snapping is tried on a copy. SnapState.Location only moves when a snap target is
			// found.
			this.Host.IsSnapped = this.Host.TrySnap(ref pt, this.snapPoints);
			if (this.Host.IsSnapped)
			{
				this.Host.SnapState.Location = pt;
			}
		}

		// The base is the fixed point the constraint is measured from. With segmentIndex -1 or -2
		// it is the other end of the temporary line. With segmentIndex 0 or more it is the
		// neighbouring vertex in the path.
		PointF basePT;
		if (this.dragState.segmentIndex == -1
			&& this.dragState.tempLine != null)
		{
			basePT = this.dragState.tempLine.GetMovedEnd();
		}
		else if (this.dragState.segmentIndex == -2
			&& this.dragState.tempLine != null)
		{
			basePT = this.dragState.tempLine.GetMovedStart();
		}
		else if (this.dragState.tempPolyline != null
			&& 0 <= this.dragState.segmentIndex && this.dragState.segmentIndex < this.dragState.tempPolyline.GetEditPath().Count)
		{
			int index;
			// When otherIndex equals segmentIndex the neighbour is the next vertex; otherwise it
			// is the previous one. In an open path, a neighbour past either end returns false; in
			// a closed path it wraps. BeginDraw sets segmentIndex 1 and otherIndex 0, so the base
			// is vertex 0.
			if (this.dragState.otherIndex == this.dragState.segmentIndex)
			{
				index = this.dragState.segmentIndex + 1;
				if (index == this.dragState.tempPolyline.GetEditPath().Count)
				{
					if (this.dragState.tempPolyline.IsEditPathClosed() == false)
					{
						return false;
					}
					else
					{
						index = 0;
					}
				}
			}
			else
			{
				index = this.dragState.segmentIndex - 1;
				if (index < 0)
				{
					if (this.dragState.tempPolyline.IsEditPathClosed() == false)
					{
						return false;
					}
					else
					{
						index = this.dragState.tempPolyline.GetEditPath().Count - 1;
					}
				}
			}
			basePT = this.dragState.tempPolyline.GetEditPath()[index];
		}
		else
		{
			return false;
		}

		// In grayscale projects the point is snapped relative to the base using the cursor
		// control's value. Otherwise it is projected only when that value is nonzero.
		if (this.Host.GetProject().IsGrayscale)
		{
			pt = ViewportTransform.SnapEndpoint(basePT, pt, this.currentCursor.GetSelectedValue(), this.Host.GetUnitScale());
		}
		else if (this.currentCursor.GetSelectedValue() != 0)
		{
			pt = ViewportTransform.ProjectPoint(basePT, pt, this.currentCursor.GetSelectedValue(), this.Host.GetUnitScale());
		}

		// Minimum-length guard with a 0.02 tolerance. For example, with prevLength 5, a point 5.01
		// from anchorStart gives 4.99, which is less than 5, so the point is rejected and the last
		// accepted point is returned instead.
		if (this.dragState.prevLength > 0)
		{
			PointF v = new PointF(this.dragState.anchorStart.X - pt.X, this.dragState.anchorStart.Y - pt.Y);
			double len = Math.Sqrt(v.X * v.X + v.Y * v.Y);
			if (len - 0.02f < this.dragState.prevLength)
			{
				point = this.dragState.lastPoint;
				return true;
			}
		}
		if (this.dragState.nextLength > 0)
		{
			PointF v = new PointF(this.dragState.anchorEnd.X - pt.X, this.dragState.anchorEnd.Y - pt.Y);
			double len = Math.Sqrt(v.X * v.X + v.Y * v.Y);
			if (len - 0.02f < this.dragState.nextLength)
			{
				point = this.dragState.lastPoint;
				return true;
			}
		}

		// The negative codes pick which end of the temporary line moves: -1 writes the start and
		// -2 writes the end. Any other value writes the path vertex at segmentIndex.
		if (this.dragState.segmentIndex == -1)
		{
			this.dragState.tempLine.SetMovedStart(pt);
		}
		else if (this.dragState.segmentIndex == -2)
		{
			this.dragState.tempLine.SetMovedEnd(pt);
		}
		else
		{
			this.dragState.tempPolyline.GetEditPath()[this.dragState.segmentIndex] = pt;

			// Re-applies fixed corner radii at the neighbouring vertices after a vertex moves. At
			// index 0 the previous corner wraps to the last vertex; at the last index the next
			// corner wraps to vertex 0.
			if (this.dragState.prevLength > 0)
			{
				if (this.dragState.segmentIndex == 0)
				{
					this.dragState.tempPolyline.GetEditPathCursor().SetCornerRadius(this.dragState.tempPolyline.GetEditPath().Count - 1, this.dragState.prevLength);
				}
				else
				{
					this.dragState.tempPolyline.GetEditPathCursor().SetCornerRadius(this.dragState.segmentIndex - 1, this.dragState.prevLength);
				}
			}
			if (this.dragState.nextLength > 0)
			{
				if (this.dragState.segmentIndex == this.dragState.tempPolyline.GetEditPath().Count - 1)
				{
					this.dragState.tempPolyline.GetEditPathCursor().SetCornerRadius(0, this.dragState.nextLength);
				}
				else
				{
					this.dragState.tempPolyline.GetEditPathCursor().SetCornerRadius(this.dragState.segmentIndex + 1, this.dragState.nextLength);
				}
			}
		}

		point = pt;
		// lastPoint serves as the fallback for rejected moves. BeginDraw also uses it as the
		// starting point of the next drawing.
		this.dragState.lastPoint = pt;
		return true;
	}

	/// <summary>
	/// Returns to Idle. It clears the active shape, preview and highlights, and releases
	/// selectedShape after restoring its Normal, non-editing, hidden state. While an item is
	/// selected, it also restores the default cursor control, re-enables tools and shows the idle
	/// status. redraw only controls the full redraw inside that branch.
	/// </summary>
	private void EndEdit(bool redraw)
	{
		this.phase = EditPhase.Idle;
		// The active shape can be the same object as selectedShape, so it is taken out of editing
		// before selectedShape is released below.
		this.SetSelectedShape((IShape)null, false);
		this.Host.ClearPreview();
		this.Host.ClearHighlights();

		this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
		if (this.selectedShape != null)
		{
			this.selectedShape.SetMode(Bounds2.Normal);
			this.selectedShape.SetEditing(false);
			this.selectedShape.SetVisible(false);
			this.selectedShape.Release();
			this.selectedShape = null;
		}
		if (this.IsItemSelected())
		{
			if (redraw)
			{
				this.Host.cru(EditorHost.ActionKind.Full);
			}
			this.SetCurrentCursor((CellStripControl)null);
			if (this.isLineMode)
			{
				this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);
			}
			this.Host.Tools.SetToolsEnabled(true);
			this.Host.jga();
			if (this.isLineMode)
			{
				this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622427285));
			}
			else
			{
				this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622427300));
			}
		}
	}

	/// <summary>
	/// Swaps the shape in preview. The previous active shape returns to Normal, non-editing mode
	/// and the new one enters editing. The snap flag and snap list are reset. A non-null shape is
	/// passed to crx and, when commit is true, released afterwards. Passing null only performs the
	/// reset.
	/// </summary>
	private void SetSelectedShape(IShape shape, bool commit)
	{
		if (this.dragState.activeShape != null)
		{
			this.dragState.activeShape.SetMode(Bounds2.Normal);
			this.dragState.activeShape.SetEditing(false);
		}
		this.dragState.activeShape = shape;

		if (this.dragState.activeShape != null)
		{
			//.. プレビュー描画
			this.dragState.activeShape.SetEditing(true);
		}

		this.Host.IsSnapped = false;
		this.Host.csl();
		if (this.snapPoints != null)
		{
			this.snapPoints.Clear();
		}

		if (this.dragState.activeShape != null)
		{
			this.Host.crx(this.dragState.activeShape);

			if (commit)
			{
				this.dragState.activeShape.Release();
			}
		}
	}

	// マウスが移動した場合に呼ばれます
	private void HandleMouseMove(object sender, MouseEventArgs e)
	{
		// Dispatches pointer motion by phase. Phases without a case, such as ParameterMode and
		// PlacementMode, ignore the move.
		switch (this.phase)
		{
		case EditPhase.Idle:
		case EditPhase.HighlightMode:
			// When no edit is running, only the snap indicator is kept current. The overlay is
			// redrawn only when a snap is found or an earlier snap is lost.
			if (this.Host.IsSnapEnabled())
			{
				PointF pt = this.Host.GetDocument().ViewPointToDocument(e.Location);
				if (this.Host.TrySnap(ref pt, null) == true)
				{
					this.Host.SnapState.Location = pt;
					this.Host.IsSnapped = true;
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
				else if (this.Host.IsSnapped == true)
				{
					this.Host.IsSnapped = false;
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
			}
			else if (this.Host.IsSnapped == true)
			{
				this.Host.IsSnapped = false;
				this.Host.cru(EditorHost.ActionKind.Overlay);
			}
			this.Host.jga();
			break;

		case EditPhase.DrawingLine:
		case EditPhase.DrawingPath:
		case EditPhase.Extending:
			{
				PointF pt = this.Host.GetDocument().ViewPointToDocument(e.Location);
				// A false return, for example when the neighbour of an open path end is out of
				// range, ends the edit with a full redraw.
				if (this.SnapPoint(ref pt, this.Host.IsSnapEnabled()))
				{
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
				else
				{
					this.EndEdit(true);
				}
			}
			break;

		case EditPhase.MovingLabel:
			{
				AnnotationLabel label = this.dragState.activeShape as AnnotationLabel;
				if (label != null)
				{
					label.SetSecondaryPosition(this.Host.GetDocument().ViewPointToDocument(e.Location));
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
			}
			break;

		case EditPhase.RotatingLabel:
			{
				AnnotationLabel label = this.dragState.activeShape as AnnotationLabel;
				if (label != null)
				{
					PointF textPoint;
					bool forward = label.TryGetTextPoint(out textPoint);
					// Same angle rule as HandleRotateMenuClick, but measured toward e.Location,
					// which is already in client coordinates.
					float ang = this.Host.GetDocument().GetAngleDegrees(textPoint, e.Location, this.Host.GetProject().IsGrayscale);
					if (forward == false)
					{
						ang += 180;
						if (ang >= 360)
						{
							ang -= 360;
						}
					}

					label.SetSecondaryAngle(ang);
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
			}
			break;

		case EditPhase.Rounding:
			{
				// A fixed radius is chosen, so the pointer has no effect on it.
				if (this.Host.RadiusControl.GetSelectedValue() != 0)
				{
					return;
				}

				PolylineShape2 polyline = this.dragState.activeShape as PolylineShape2;
				PolylineShape polyarc = this.dragState.activeShape as PolylineShape;
				PointCollection vertL;
				if (polyline != null)
				{
					vertL = polyline.GetControlPoints();
				}
				else if (polyarc != null)
				{
					vertL = polyarc.GetSelectedPoints();
				}
				else
				{
					return;
				}

				PointCollection.SegmentData triCV = vertL.GetOrCreateSegment(this.dragState.pointIndex);
				if (triCV == null)
				{
					return;
				}

				// The radius follows the pointer only while an arc can be fitted through it.
				// Otherwise the previous radius stays.
				if (triCV.FitThrough(this.dragState.pointInfo, this.Host.GetDocument().ViewPointToDocument(e.Location)))
				{
					this.dragState.handleLength = triCV.GetRadius();
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
			}
			break;

		case EditPhase.Adjusting:
			this.ConstrainToAngle(this.Host.GetDocument().ViewPointToDocument(e.Location));
			this.Host.cru(EditorHost.ActionKind.Overlay);
			break;
		}
	}

	/// <summary>
	/// Projects the pointer onto the line through anchorStart in the baseAngle direction. It writes
	/// the result into the selected shape and returns it. Example: anchor (0,0), baseAngle 0 and
	/// pointer (3,4) give length 5 and an angle of about 0.927. sin(π/2−0.927) is 0.6, so the
	/// result is 3, giving the point (3,0).
	/// </summary>
	private PointF ConstrainToAngle(PointF ptCnr)
	{
		ptCnr = new PointF(ptCnr.X - this.dragState.anchorStart.X, ptCnr.Y - this.dragState.anchorStart.Y);
		double len = Math.Sqrt(ptCnr.X * ptCnr.X + ptCnr.Y * ptCnr.Y);
		double ang = Math.Atan2(ptCnr.Y, ptCnr.X) - this.dragState.baseAngle;
		// The angle difference is normalised into (−π, π] and its absolute value is taken.
		// sin(π/2−|a|) then equals cos(a), so offsets on either side of the line give the same
		// projection. A pointer behind the anchor gives a negative length, so the vertex can pass
		// through anchorStart.
		while (ang > Math.PI)
		{
			ang -= 2 * Math.PI;
		}
		while (ang <= -Math.PI)
		{
			ang += 2 * Math.PI;
		}
		if (ang < 0)
		{
			ang *= -1;
		}
		double sinval = Math.Sin(Math.PI * 0.5 - ang);
		double rslt = len * sinval;
		ptCnr = new PointF((float)(rslt * Math.Cos(this.dragState.baseAngle)), (float)(rslt * Math.Sin(this.dragState.baseAngle)));
		ptCnr.X += this.dragState.anchorStart.X;
		ptCnr.Y += this.dragState.anchorStart.Y;

		LineShape2 line = this.selectedShape as LineShape2;
		ArrowLine arc3p = this.selectedShape as ArrowLine;
		PolylineShape2 polyline = this.selectedShape as PolylineShape2;
		PolylineShape polyarc = this.selectedShape as PolylineShape;
		PointCollection vertL = null;
		// Two-point shapes move their start or end according to segmentIndex. Polylines have the
		// vertex at segmentIndex replaced in their point collection.
		if (line != null)
		{
			if (this.dragState.segmentIndex == 0)
			{
				line.ControlPointA(ptCnr);
			}
			else
			{
				line.ControlPointB(ptCnr);
			}
		}
		else if (arc3p != null)
		{
			if (this.dragState.segmentIndex == 0)
			{
				arc3p.SetMovedStart(ptCnr);
			}
			else
			{
				arc3p.SetMovedEnd(ptCnr);
			}
		}
		else if (polyline != null)
		{
			vertL = polyline.GetControlPoints();
		}
		else if (polyarc != null)
		{
			vertL = polyarc.GetSelectedPoints();
		}

		if (vertL != null)
		{
			vertL[this.dragState.segmentIndex] = ptCnr;
			if (this.dragState.handleLength > 0)
			{
				//面取り点の頂点
				int cnrIdx = this.dragState.segmentIndex == 0 ? 1 : this.dragState.segmentIndex - 1;
				PointCollection.SegmentData cnrPV = vertL.GetOrCreateSegment(cnrIdx);
				if (cnrPV != null)
				{
					this.dragState.pointInfo = PointCollection.ComputeArc(cnrIdx, vertL);
					cnrPV.ApplyRadius(this.dragState.pointInfo, this.dragState.handleLength);
				}
			}
		}

		return ptCnr;
	}

	/// <summary>
	/// On a right-click in Idle with snapping off, finds the nearest line or polyline part within
	/// reach. It selects that shape, records vertex, corner and segment indices, builds a menu with
	/// only the applicable items, and shows it at the pointer.
	/// </summary>
	private void ShowContextMenu(object sender, MouseEventArgs e)
	{
		if (e.Button == System.Windows.Forms.MouseButtons.Right)
		{
			DragMonitor monitor = sender as DragMonitor;

			// With snapping on, right-click never opens this menu. It only resumes the drag
			// monitor, and only while something is snapped.
			if (this.Host.IsSnapEnabled())
			{
				switch (this.phase)
				{
				case EditPhase.Idle:
				case EditPhase.DrawingLine:
				case EditPhase.DrawingPath:
				case EditPhase.HighlightMode:
					if (this.Host.IsSnapped)
					{
						monitor.Resume();
					}
					break;
				}
				return;
			}

			if (this.phase != EditPhase.Idle)
			{
				return;
			}

			PointF clickPoint = this.Host.GetDocument().ViewPointToDocument(e.Location);

			//指示し易さを考慮して指示範囲に幅を持たせる
			float radrng = 5.0f * this.Host.GetDocument().GetFitScale();
			radrng *= radrng;

			double radimin = radrng;
			IShape found = null;
			HitInfo bestHit = default(HitInfo);
			using (Graphics gra = this.Host.CreateGraphics())
			{
				// Each of the four distances can replace the current best, checked in the order
				// label, point, segment, corner. A distance below 1e-10 counts as an exact hit and
				// break leaves the shape loop.
				foreach (IShape candidate in this.Host.GetItemSequence().GetShapes(true))
				{
					IHitTarget target = candidate as IHitTarget;
					if (target == null)
						continue;

					if ((candidate.GetKind() & ShapeKind.Line) == ShapeKind.Line
						|| (candidate.GetKind() & ShapeKind.Polyline) == ShapeKind.Polyline)
					{
						// All four distances start at float.MaxValue, so a distance MeasureHit
						// leaves unset can never win.
						HitInfo hit = default(HitInfo);
						hit.PointDistance = float.MaxValue;
						hit.SegmentDistance = float.MaxValue;
						hit.CornerDistance = float.MaxValue;
						hit.LabelDistance = float.MaxValue;

						target.MeasureHit(gra, this.Host, monitor.GetPressEvent().Location, clickPoint, ref hit);
						hit.LabelDistance = hit.LabelDistance * (this.Host.GetDocument().GetFitScale() * this.Host.GetDocument().GetFitScale());

						if (hit.LabelDistance < radimin)
						{
							radimin = hit.LabelDistance;
							bestHit = hit;
							found = candidate;

							if (radimin < 1.0E-10f)
							{
								break;
							}
						}
						if (hit.PointDistance < radimin)
						{
							radimin = hit.PointDistance;
							bestHit = hit;
							found = candidate;
							if (radimin < 1.0E-10f)
							{
								break;
							}
						}
						if (hit.SegmentDistance < radimin)
						{
							radimin = hit.SegmentDistance;
							bestHit = hit;
							found = candidate;
							if (radimin < 1.0E-10f)
							{
								break;
							}
						}
						if (hit.CornerDistance < radimin)
						{
							radimin = hit.CornerDistance;
							bestHit = hit;
							found = candidate;
							if (radimin < 1.0E-10f)
							{
								break;
							}
						}
					}
				}
			}

			if (found != null)
			{
				IHitTarget target = found as IHitTarget;
				this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
				this.SetSelectedShape((IShape)null, false);
				this.Host.ClearPreview();

				// Releases the previous selection before taking a reference on the new one. AddRef
				// pairs with the Release calls in EndEdit and the other cleanup paths.
				if (this.selectedShape != null)
				{
					this.selectedShape.SetVisible(false);
					this.selectedShape.Release();
					this.selectedShape = null;
				}

				this.selectedShape = found;
				this.selectedShape.AddRef();
				this.Host.crt(this.selectedShape, false);
				// The hit segment index, used later by HandleMoveClick and by the select item's
				// rule.
				this.dragState.otherIndex = bestHit.SegmentIndex;
				// A corner within reach takes priority and turns snapping off. Otherwise the
				// nearest vertex becomes the snap point. A NaN location marks no usable vertex and
				// stores pointIndex -1.
				if (bestHit.CornerDistance < radrng)
				{
					this.Host.IsSnapped = false;
					target.Priority = bestHit.CornerIndex;
					this.dragState.pointIndex = bestHit.CornerIndex;
				}
				else
				{
					PointF ptCnr = target.GetPointLocation(bestHit.PointIndex);
					if (float.IsNaN(ptCnr.X))
					{
						this.Host.IsSnapped = false;
						this.dragState.pointIndex = -1;
					}
					else
					{
						this.Host.SnapState.Location = ptCnr;
						this.Host.IsSnapped = true;
						this.dragState.pointIndex = bestHit.PointIndex;
					}
				}

				this.pointMenu.Items.Clear();
				// Items that act on a label are added only when the label itself was within reach.
				// The edit, fill and properties items are added for every hit.
				if (bestHit.LabelDistance < radrng)
				{
					this.mirrorItem.Enabled = true;
					this.pointMenu.Items.Add(this.mirrorItem);
					this.copyItem.Enabled = true;
					this.pointMenu.Items.Add(this.copyItem);
				}
				this.editItem.Enabled = true;
				this.pointMenu.Items.Add(this.editItem);
				this.fillItem.Enabled = true;
				this.pointMenu.Items.Add(this.fillItem);
				this.propertiesItem.Enabled = true;
				this.pointMenu.Items.Add(this.propertiesItem);

				PolylineShape2 polyline = this.selectedShape as PolylineShape2;
				PolylineShape polyarc = this.selectedShape as PolylineShape;
				{
					PointCollection vertL = null;
					if (polyline != null)
					{
						vertL = polyline.GetControlPoints();
					}
					else if (polyarc != null)
					{
						vertL = polyarc.GetSelectedPoints();
					}
					if (vertL != null)
					{
						// For polylines, a corner hit offers split and join; join is enabled only
						// when arc parameters exist and are not degenerate. A vertex hit that has
						// a corner offers the fit item under the same condition.
						if (bestHit.CornerDistance < radrng)
						{
							this.dragState.pointInfo = PointCollection.ComputeArc(this.dragState.pointIndex, vertL);
							this.splitItem.Enabled = true;
							this.pointMenu.Items.Add(this.splitItem);
							this.joinItem.Enabled = !float.IsNaN(this.dragState.pointInfo.scale) && !this.dragState.pointInfo.IsDegenerate();
							this.pointMenu.Items.Add(this.joinItem);
						}
						else if (target.HasCorner(bestHit.PointIndex) == true)
						{
							this.dragState.pointInfo = PointCollection.ComputeArc(this.dragState.pointIndex, vertL);
							this.fitItem.Enabled = !float.IsNaN(this.dragState.pointInfo.scale) && !this.dragState.pointInfo.IsDegenerate();
							this.pointMenu.Items.Add(this.fitItem);
						}

						// For polylines, the remove item needs a snapped vertex at either end of
						// an open shape. For other shapes, any snapped vertex enables it.
						if (this.Host.IsSnapped && vertL.IsClosed == false &&
								(this.dragState.pointIndex == 0 || this.dragState.pointIndex == vertL.Count - 1))
						{
							this.removeItem.Enabled = true;
						}
						else
						{
							this.removeItem.Enabled = false;
						}
					}
					else if (this.Host.IsSnapped)
					{
						this.removeItem.Enabled = true;
					}
					else
					{
						this.removeItem.Enabled = false;
					}
				}
				if (this.removeItem.Enabled)
				{
					this.pointMenu.Items.Add(this.removeItem);
				}

				this.selectItem.Enabled = false;
				// For an open polyline, the select item needs the first or last segment (index 0
				// or Count-2). For two-point shapes and closed polylines it needs segment 0. A
				// negative segment index leaves it disabled.
				if (this.dragState.otherIndex >= 0)
				{
					PointCollection vertL = null;
					if (polyline != null)
					{
						vertL = polyline.GetControlPoints();
					}
					else if (polyarc != null)
					{
						vertL = polyarc.GetSelectedPoints();
					}
					if (vertL != null && vertL.IsClosed == false)
					{
						if (this.dragState.otherIndex == 0 || this.dragState.otherIndex == vertL.Count - 2)
						{
							this.selectItem.Enabled = true;
						}
					}
					else
					{
						if (this.dragState.otherIndex == 0)
						{
							this.selectItem.Enabled = true;
						}
					}
				}
				if (this.selectItem.Enabled)
				{
					this.pointMenu.Items.Add(this.selectItem);
				}

				this.Host.cru(EditorHost.ActionKind.Full);
				// If the snapped vertex lies within the menu's width to the right of the click
				// (menu width divided by fit scale), the pointer is moved left by the menu's width
				// before the menu opens there.
				if (this.Host.IsSnapped && clickPoint.X <= this.Host.SnapState.Location.X &&
					this.Host.SnapState.Location.X <= clickPoint.X + this.pointMenu.Width / this.Host.GetDocument().GetFitScale())
				{
					Cursor.Position = this.Host.PointToScreen(new Point(e.Location.X - this.pointMenu.Width, e.Location.Y));
				}
				this.pointMenu.Show(Cursor.Position);
			}
		}
	}

	/// <summary>
	/// Starts drawing on a left press in Idle or HighlightMode. It ends any highlight first, then
	/// places a temporary shape whose two points are both at lastPoint and makes it the active
	/// preview.
	/// </summary>
	private void BeginDraw(object sender, MouseEventArgs e)
	{
		if (e.Button != System.Windows.Forms.MouseButtons.Left ||
					(this.phase != EditPhase.Idle && this.phase != EditPhase.HighlightMode))
		{
			return;
		}

		if (this.phase == EditPhase.HighlightMode)
		{
			this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
			this.Host.ClearHighlights();
			this.phase = EditPhase.Idle;
			this.Host.cru(EditorHost.ActionKind.Full);
		}

		if (this.isLineMode)
		{
			// The temporary path is reused between drawings. It is reset to two copies of
			// lastPoint rather than recreated, and ReleaseResources releases it at the end.
			if (this.dragState.tempPolyline == null)
			{
				Color c = Color.Empty;
				PointF[] vertex = { this.dragState.lastPoint, this.dragState.lastPoint };
				this.dragState.tempPolyline = new PathShape(c, vertex, false);
			}
			else
			{
				this.dragState.tempPolyline.SetEditing(false);
				this.dragState.tempPolyline.GetBasePath().Clear();
				this.dragState.tempPolyline.GetBasePath().Add(this.dragState.lastPoint);
				this.dragState.tempPolyline.GetBasePath().Add(this.dragState.lastPoint);
			}
			this.SetSelectedShape(this.dragState.tempPolyline, false);

			this.phase = EditPhase.DrawingPath;
			// segmentIndex 1 marks vertex 1 as the moving point and otherIndex 0 marks its fixed
			// neighbour. SnapPoint relies on this pairing to choose its base.
			this.dragState.segmentIndex = 1;
			this.dragState.otherIndex = 0;

			this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426858));
		}
		else
		{
			if (this.dragState.tempLine == null)
			{
				this.dragState.tempLine = new LineShape(Color.Empty, this.dragState.lastPoint, this.dragState.lastPoint);
			}
			else
			{
				this.dragState.tempLine.SetEditing(false);
				this.dragState.tempLine.SetStartPoint(this.dragState.lastPoint);
				this.dragState.tempLine.SetEndPoint(this.dragState.lastPoint);
			}
			this.SetSelectedShape(this.dragState.tempLine, false);

			this.phase = EditPhase.DrawingLine;
			// -2 makes SnapPoint keep the start fixed and move the end of the temporary line.
			this.dragState.segmentIndex = -2;

			this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426807));
		}

		this.Host.cru(EditorHost.ActionKind.Overlay);
		this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);
		this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
		this.Host.Tools.SetToolsEnabled(false);
		this.Host.jga();
	}

	/// <summary>
	/// On the first ControlKey press in Idle, HighlightMode or either drawing phase, the current
	/// pointer position is run through SnapPoint with snapping forced on. The overlay is then
	/// redrawn.
	/// </summary>
	private void HandleControlKeyDown(object sender, KeyEventArgs e)
	{
		if (this.controlHeld == false && e.KeyCode == Keys.ControlKey)
		{
			if (this.phase == EditPhase.Idle
				|| this.phase == EditPhase.HighlightMode
				|| this.phase == EditPhase.DrawingLine
				|| this.phase == EditPhase.DrawingPath)
			{
				PointF pt = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
				this.SnapPoint(ref pt, true);
				this.Host.cru(EditorHost.ActionKind.Overlay);
			}
			this.controlHeld = true;
		}
	}

	private void HandleControlKeyUp(object sender, KeyEventArgs e)
	{
		// Releasing the Control key clears any snap indicator and allows the next press to snap
		// again.
		if (e.KeyCode == Keys.ControlKey)
		{
			if (this.Host.IsSnapped)
			{
				this.Host.IsSnapped = false;
				this.Host.cru(EditorHost.ActionKind.Overlay);
			}
			this.controlHeld = false;
		}
	}

	/// <summary>
	/// Handles input that arrives through the selection-control event and dispatches it by phase.
	/// </summary>
	private void HandleKeyInput(object sender, SelectionEventArgs2 e)
	{
		switch (this.phase)
		{
		case EditPhase.Idle:
		case EditPhase.ParameterMode:
		case EditPhase.PlacementMode:
		case EditPhase.HighlightMode:
			// Refresh or Cancel returns HighlightMode or PlacementMode to Idle, clearing
			// highlights and redrawing in full.
			if (e.Info == SelectionEventArgs2.ItemInfo.Refresh || e.Info == SelectionEventArgs2.ItemInfo.Cancel)
			{
				if (this.phase == EditPhase.HighlightMode)
				{
					this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
					this.Host.ClearHighlights();
					this.phase = EditPhase.Idle;
					this.Host.cru(EditorHost.ActionKind.Full);
					return;
				}
			}
			if (e.Info == SelectionEventArgs2.ItemInfo.Refresh || e.Info == SelectionEventArgs2.ItemInfo.Cancel)
			{
				if (this.phase == EditPhase.PlacementMode)
				{
					this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
					this.Host.ClearHighlights();
					this.phase = EditPhase.Idle;
					this.Host.cru(EditorHost.ActionKind.Full);
					return;
				}
			}

			// Maps the host's active tool to a phase. Leaving HighlightMode clears its highlights
			// first. Entering it highlights matching visible lines and polylines.
			if (e.Info == SelectionEventArgs2.ItemInfo.ToolChanged)
			{
				EditPhase next = EditPhase.Idle;
				switch (this.Host.Tools.GetActiveTool())
				{
				case ToolController.ActiveToolKind.None:
					next = EditPhase.Idle;
					break;
				case ToolController.ActiveToolKind.Parameter:
					next = EditPhase.ParameterMode;
					break;
				case ToolController.ActiveToolKind.Placement:
					next = EditPhase.PlacementMode;
					break;
				case ToolController.ActiveToolKind.General:
					next = EditPhase.HighlightMode;
					break;
				}

				if (this.phase == next)
				{
					return;
				}
				if (this.phase == EditPhase.HighlightMode)
				{
					this.Host.ClearHighlights();
					this.Host.cru(EditorHost.ActionKind.Full);
				}
				this.phase = next;

				if (this.phase == EditPhase.HighlightMode)
				{
					// With SnapToGrid on, the matching shapes are labels whose reference caption
					// equals the primary path's caption. Otherwise they are IndexPair shapes whose
					// two indices equal the project's CopiesAcross and CopiesDown.
					if (this.Host.GetProject().SnapToGrid)
					{
						StyleConfig document = this.Host.GetStyleConfig();
						ViewSettings layout = document.layout;
						ViewSettings.PathSelection primary = layout.PrimaryPath;
						if (primary != null)
						{
							foreach (IShape shape in this.Host.GetItemSequence().GetItems(ItemFilter.Visible))
							{
								if ((shape.GetKind() & ShapeKind.Line) == ShapeKind.Line
									|| (shape.GetKind() & ShapeKind.Polyline) == ShapeKind.Polyline)
								{
									AnnotationLabel label = shape as AnnotationLabel;
									if (label != null)
									{
										ViewSettings.PathSelection reference = label.GetReference();
										if (reference != null && primary.GetCaption().CompareTo(reference.GetCaption()) == 0)
										{
											this.Host.AddHighlight(shape);
										}
									}
								}
							}
						}
					}
					else
					{
						foreach (IShape shape in this.Host.GetItemSequence().GetItems(ItemFilter.Visible))
						{
							if ((shape.GetKind() & ShapeKind.Line) == ShapeKind.Line
									|| (shape.GetKind() & ShapeKind.Polyline) == ShapeKind.Polyline)
							{
								IndexPair pair = shape as IndexPair;
								if (pair != null && pair.FirstIndex() == this.Host.GetProject().CopiesAcross
									&& pair.SecondIndex() == this.Host.GetProject().CopiesDown)
								{
									this.Host.AddHighlight(shape);
								}
							}
						}
					}
					this.Host.cru(EditorHost.ActionKind.Overlay);
				}
			}
			break;

		case EditPhase.DrawingLine:
		case EditPhase.DrawingPath:
			if (e.Info == SelectionEventArgs2.ItemInfo.Refresh)
			{
				PointF ptCnr = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
				this.SnapPoint(ref ptCnr, this.Host.IsSnapEnabled());
				this.Host.cru(EditorHost.ActionKind.Overlay);
			}

			// Commit needs at least two fixed vertices in front of the moving one (segmentIndex ≥
			// 2). While snapping is on, it also needs an active snap.
			if (e.Info == SelectionEventArgs2.ItemInfo.Commit
					&& this.phase == EditPhase.DrawingPath && this.dragState.tempPolyline != null && this.dragState.segmentIndex >= 2)
			{
				if (this.Host.IsSnapEnabled() && !this.Host.IsSnapped)
				{
					return;
				}

				// Removes the moving vertex. For example, [A, B, C] with segmentIndex 2 leaves [A,
				// B]. segmentIndex 2 then means a single segment, so a two-point shape is built;
				// larger values build a polyline.
				this.dragState.tempPolyline.GetEditPath().RemoveAt(this.dragState.segmentIndex);

				if (this.Host.GetProject().SnapToGrid)
				{
					// With SnapToGrid on, ValidateCount must pass, otherwise the drawing is
					// discarded.
					if (!this.ValidateCount())
					{
						this.EndEdit(true);
						return;
					}

					AnnotationLabel label;
					if (this.dragState.segmentIndex == 2)
					{
						// NextItemNumber++ hands the new shape the current number and advances the
						// counter for the next one.
						label = new ArrowLine(this.Host.GetStyleConfig(), this.Host.GetStyleConfig().layout.PrimaryPath,
								this.Host.GetItemSequence().NextItemNumber++,
								this.dragState.tempPolyline.GetEditPath()[0],
								this.dragState.tempPolyline.GetEditPath()[1]);
					}
					else
					{
						label = new PolylineShape(this.Host.GetStyleConfig(),
								this.Host.GetStyleConfig().layout.PrimaryPath,
								this.Host.GetItemSequence().NextItemNumber++,
								this.dragState.tempPolyline.GetEditPath(),
								this.Host.GetProject().ShowLegend);
					}

					this.SetSelectedShape((IShape)null, false);

					this.Host.GetItemSequence().MarkModified();

					// The new shape goes to crt inside a RecordView. The Release that follows
					// drops only this method's own reference.
					this.Host.crt(new RecordView(label, this.Host.cqy.GetActiveValue()));
					((ISelectable)label).Release();
				}
				else
				{
					IndexPair shape;
					if (this.dragState.segmentIndex == 2)
					{
						shape = new LineShape2(this.dragState.tempPolyline.GetEditPath()[0],
									this.dragState.tempPolyline.GetEditPath()[1],
									this.Host.GetProject().CopiesAcross,
									this.Host.GetProject().CopiesDown);
					}
					else
					{
						shape = new PolylineShape2(this.dragState.tempPolyline.GetEditPath(),
									this.Host.GetProject().ShowLegend,
									this.Host.GetProject().CopiesAcross,
									this.Host.GetProject().CopiesDown);
					}
					this.SetSelectedShape((IShape)null, false);

					this.Host.GetItemSequence().MarkModified();

					this.Host.crt(new RecordView(shape, this.Host.cqy.GetActiveValue()));

					((ISelectable)shape).Release();
				}
				// Calls CommitSelection(true) on the cursor control, then returns to Idle without
				// a full redraw.
				this.currentCursor.CommitSelection(true);
				this.EndEdit(false);
			}
			break;

		//角丸指示の状態
		case EditPhase.Rounding:
			PolylineShape2 polyline = this.dragState.activeShape as PolylineShape2;
			PolylineShape polyarc = this.dragState.activeShape as PolylineShape;
			PointCollection vertL;
			if (polyline != null)
			{
				vertL = polyline.GetControlPoints();
			}
			else if (polyarc != null)
			{
				vertL = polyarc.GetSelectedPoints();
			}
			else
			{
				return;
			}

			// Same radius rules as HandleDeleteClick. Here, though, a failed fit or set keeps the
			// previous handleLength instead of resetting it to 0.
			PointCollection.SegmentData triCV = vertL.GetOrCreateSegment(this.dragState.pointIndex);
			if (triCV == null)
			{
				return;
			}

			if (this.Host.RadiusControl.GetSelectedValue() == 0)
			{
				PointF ptCnr = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
				if (triCV.FitThrough(this.dragState.pointInfo, ptCnr))
				{
					this.dragState.handleLength = triCV.GetRadius();
				}
				this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426958));
			}
			else
			{
				float r = this.Host.RadiusControl.GetSelectedValue() * this.Host.GetUnitScale();
				if (triCV.TrySetRadius(this.dragState.pointInfo, r))
				{
					this.dragState.handleLength = triCV.GetRadius();
				}
				if (r == triCV.GetMaxRadius())
				{
					this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426899));
				}
				else
				{
					this.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426922));
				}
			}
			this.Host.cru(EditorHost.ActionKind.Overlay);
			break;
		}
	}

	private void OnBeforeUndo(object sender, CommandEventArgs e)
	{
		// Outside Idle and PlacementMode, the event is marked handled.
		if (this.phase == EditPhase.Idle || this.phase == EditPhase.PlacementMode)
		{
			e.Handled = false;
		}
		else
		{
			e.Handled = true;
		}
	}

	private void OnBeforeRedo(object sender, CommandEventArgs e)
	{
		// In DrawingPath, this drops the last path element and steps every index back by one. The
		// previous fixed vertex becomes the moving point and SnapPoint moves it to the pointer.
		// Example: [A, B, C] with segmentIndex 2 becomes [A, B] with segmentIndex 1, and B follows
		// the pointer.
		if (this.phase == EditPhase.DrawingPath)
		{
			if (this.dragState.tempPolyline != null && 2 < this.dragState.tempPolyline.GetEditPath().Count)
			{
				this.dragState.tempPolyline.GetEditPath().RemoveAt(this.dragState.tempPolyline.GetEditPath().Count - 1);
				if (this.snapPoints != null && this.snapPoints.Count > 0)
				{
					this.snapPoints.RemoveAt(this.snapPoints.Count - 1);
				}
				this.dragState.segmentIndex--;
				this.dragState.pointIndex--;
				this.dragState.otherIndex--;
				this.dragState.lastPoint = this.dragState.tempPolyline.GetEditPath()[this.dragState.tempPolyline.GetEditPath().Count - 1];

				PointF ptNow = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
				this.SnapPoint(ref ptNow, this.Host.IsSnapEnabled());
				this.Host.cru(EditorHost.ActionKind.Overlay);

				// With two or fewer points left, the Commit input is disabled.
				if (this.dragState.tempPolyline.GetEditPath().Count <= 2)
				{
					this.currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.Commit, false);
				}
			}
			else
			{
				// A path that already has two or fewer points ends the edit instead of shrinking
				// further.
				this.EndEdit(false);
				this.Host.cru(EditorHost.ActionKind.Overlay);
			}
			e.Handled = true;
			return;
		}

		// Any other edit phase ends with a full redraw, and the event is marked handled.
		if (this.phase != EditPhase.Idle && this.phase != EditPhase.PlacementMode)
		{
			this.EndEdit(true);
			e.Handled = true;
		}
	}

	private void OnBeforeCut(object sender, CommandEventArgs e)
	{
		if (this.phase == EditPhase.Idle || this.phase == EditPhase.PlacementMode)
		{
			e.Handled = false;
		}
		else
		{
			e.Handled = true;
		}
	}

	private void OnBeforePaste(object sender, CommandEventArgs e)
	{
		// Only marks the event handled. In Idle and PlacementMode the flag keeps whatever value it
		// already had.
		if (this.phase != EditPhase.Idle && this.phase != EditPhase.PlacementMode)
		{
			e.Handled = true;
		}
	}

	/// <summary>
	/// Ends the edit with a full redraw, then disables tools and blanks the status bar.
	/// </summary>
	private void HandleDeselect(object sender, EventArgs e)
	{
		this.EndEdit(true);
		this.Host.Tools.SetToolsEnabled(false);
		this.Host.StatusBar.ShowMessage(string.Empty);
	}

	private void HandleMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
	{
		// Item clicks keep the preview, so the clicked handler can build on it; any other close
		// clears the preview and redraws in full.
		if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
		{
			this.Host.ClearPreview();
			this.Host.cru(EditorHost.ActionKind.Full);
		}
	}

	/// <summary>
	/// Cleanup for dispose: disables tools, clears the preview and highlights, and releases the
	/// selected shape and both temporary shapes.
	/// </summary>
	private void ReleaseResources(object sender, EventArgs e)
	{
		this.Host.Tools.SetToolsEnabled(false);

		this.SetSelectedShape((IShape)null, false);
		this.Host.ClearPreview();
		this.Host.ClearHighlights();

		//.. 選択中の要素を確定しないで終了
		if (this.selectedShape != null)
		{
			this.selectedShape.SetVisible(false);
			this.selectedShape.Release();
			this.selectedShape = null;
		}

		if (this.dragState.tempLine != null)
		{
			((ISelectable)this.dragState.tempLine).Release();
			this.dragState.tempLine = null;
		}

		if (this.dragState.tempPolyline != null)
		{
			((ISelectable)this.dragState.tempPolyline).Release();
			this.dragState.tempPolyline = null;
		}
	}

	/// <summary>
	/// Values of the tool's state machine. Idle, as the first member, is the default value.
	/// </summary>
	private enum EditPhase
	{
		Idle,
		DrawingLine,
		DrawingPath,
		MovingLabel,
		RotatingLabel,
		ParameterMode,
		PlacementMode,
		HighlightMode,
		Extending,
		Rounding,
		Adjusting,
		/// <summary>
		/// These aliases reuse the values of members above. A switch cannot have both an alias and
		/// the member it equals as case labels, because they would be duplicate case values.
		/// </summary>
		点_機能なし = Idle,
		未操作 = HighlightMode,
		角度付き線分_点指定 = DrawingLine,
		線分_点指定 = DrawingPath,
		引出し線回転 = MovingLabel,
		引出し線長さ変更 = RotatingLabel,
		要素選択 = ParameterMode,
		フォントエレメント = PlacementMode,
		アイテム作成 = Extending,
		回転 = Rounding,
		移動 = Adjusting,
	}

	private struct DragState
	{
		/// <summary>
		/// Shape currently in editing preview; SetSelectedShape is the only code here that replaces
		/// it.
		/// </summary>
		public IShape activeShape;
		/// <summary>
		/// Vertex or corner index from the last right-click, or -1 when no vertex was usable.
		/// HandleCreateClick turns it into an insertion position one past the last vertex.
		/// </summary>
		public int pointIndex;
		public LineShape tempLine;
		public PathShape tempPolyline;
		/// <summary>
		/// Index of the point being moved. -1 and -2 select the start and end of tempLine in
		/// SnapPoint.
		/// </summary>
		public int segmentIndex;
		/// <summary>
		/// Hit segment index from the right-click. While drawing a path, it names the fixed
		/// neighbour of the moving vertex.
		/// </summary>
		public int otherIndex;
		public PointF lastPoint;
		/// <summary>
		/// Minimum distances from anchorStart and anchorEnd enforced by SnapPoint; a value of 0
		/// disables each check.
		/// </summary>
		public float prevLength;
		public float nextLength;
		public PointF anchorStart;
		public PointF anchorEnd;
		/// <summary>
		/// Corner radius carried through a vertex move or a rounding gesture, with 0 meaning none.
		/// </summary>
		public float handleLength;
		public PointCollection.ArcParameters pointInfo;
		/// <summary>
		/// Radians from anchorStart to anchorEnd, fixed when Adjusting starts.
		/// </summary>
		public double baseAngle;
	}
}
