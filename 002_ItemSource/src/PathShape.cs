/*
 * Represents a polyline of points with optional rounded corners. It keeps a committed basePath
 * and, while editing, a working editPath that drawing, hit testing, selection and length read
 * instead of the base. Render rebuilds editPath from basePath through a transform, CommitEdit
 * writes it back, and OnEditingChanged creates or discards it. Attach builds a DrawContext, plus a
 * DrawJob for longer paths, whose predicates consult the per-index style maps to decide what each
 * pass draws. MeasureHit, Intersects, IsInside and TrySnap walk the same vertex, corner and
 * connector sequence, where a corner's SegmentData start and end replace the bare vertex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
internal sealed partial class PathShape : ReferenceSlot, IHitTarget {
 /// <summary>
 /// Pen used for the output-style draw passes; when null, drawing, hit testing, intersection and
 /// snapping all stop early.
 /// </summary>
 private PenSpec stroke;
 /// <summary>
 /// Committed path; it may be null after PathShape(false), so accessors lazily create an empty one
 /// while queries treat null as nothing to hit.
 /// </summary>
 private PointCollection basePath;
 /// <summary>
 /// Working copy read instead of basePath while editing; null when editing is off or after Render
 /// finds an empty basePath.
 /// </summary>
 private PointCollection editPath;
 /// <summary>
 /// Per-index HandleMode overrides read by DrawContext.IsVisibleControlPoint; created on demand and
 /// dropped back to null by SetDefaultStyle and SetMode.
 /// </summary>
 private Dictionary<int, HandleMode> vertexStyles;
 /// <summary>
 /// Per-index overrides read by DrawContext.IsIncludedControlPoint for rounded corners; same
 /// lifetime as vertexStyles.
 /// </summary>
 private Dictionary<int, HandleMode> edgeStyles;
 /// <summary>
 /// -1 means no selection; the setter accepts any value without checking it against the point
 /// count.
 /// </summary>
 private int selectedIndex = -1;
 private int priority = -1;
 /// <summary>
 /// Fallback for indexes that have no override in either map.
 /// </summary>
 private HandleMode defaultStyle = HandleMode.Visible;
 /// <summary>
 /// Passing false leaves stroke and basePath null, which the null checks throughout the class
 /// tolerate.
 /// </summary>
 internal PathShape(bool create = true) {
  if (create) {
   stroke = new PenSpec();
   basePath = new PointCollection();
  }
 }
 public PathShape(Color c1, ICollection<PointF> pis, bool isClosed) {
  stroke = new PenSpec(c1);
  basePath = new PointCollection(pis, isClosed);
 }
 public PathShape(Color c1, float w, ICollection<PointF> pis, bool isClosed) {
  stroke = new PenSpec(c1, w);
  basePath = new PointCollection(pis, isClosed);
 }
 /// <summary>
 /// The stored pen is a new PenSpec built from p, not p itself.
 /// </summary>
 public PathShape(PenSpec p, ICollection<PointF> pis, bool isClosed) {
  stroke = new PenSpec(p);
  basePath = new PointCollection(pis, isClosed);
 }
 public PathShape(PenSpec p, PointCollection pis) {
  stroke = new PenSpec(p);
  basePath = new PointCollection(pis);
 }
 public override string ToString() {
  return StringResourceLoader.LookupString(-622458241);
 }
 public override ShapeKind GetKind() {
  return ShapeKind.Polyline;
 }
 protected override void ReleaseResources() {
  base.ReleaseResources();
 }
 public PenSpec GetStroke() {
  return stroke;
 }
 /// <summary>
 /// Lazily creates an empty path so callers never receive null; GetBasePathNode instead returns
 /// null when there is no path.
 /// </summary>
 public PointCollection GetBasePath() {
  if (basePath == null)
   basePath = new PointCollection();
  return basePath;
 }
 public bool IsBasePathClosed() {
  if (basePath == null)
   return false;
  return basePath.IsClosed;
 }
 public void SetBasePathClosed(bool c) {
  if (basePath == null)
   basePath = new PointCollection();
  basePath.IsClosed = c;
 }
 public PointCollection.PointIndexer GetBasePathCursor() {
  if (basePath == null)
   basePath = new PointCollection();
  return basePath.EnsureIndexer();
 }
 public PointCollection.SegmentData GetBasePathNode(int index) {
  if (basePath == null)
   return null;
  return basePath.FindSegment(index);
 }
 /// <summary>
 /// SetEditing(true) runs first so that editing is on before editPath is used;
 /// OnEditingChanged(true) is where editPath is built from basePath. The edit accessors below
 /// follow the same pattern, except GetEditPathNode.
 /// </summary>
 public PointCollection GetEditPath() {
  SetEditing(true);
  return editPath;
 }
 public bool IsEditPathClosed() {
  SetEditing(true);
  return editPath.IsClosed;
 }
 public void SetEditPathClosed(bool c) {
  SetEditing(true);
  editPath.IsClosed = c;
 }
 public PointCollection.PointIndexer GetEditPathCursor() {
  SetEditing(true);
  return editPath.EnsureIndexer();
 }
 /// <summary>
 /// Unlike the other edit accessors, this does not switch editing on, so it returns null when no
 /// edit copy exists.
 /// </summary>
 public PointCollection.SegmentData GetEditPathNode(int index) {
  if (editPath == null)
   return null;
  return editPath.FindSegment(index);
 }
 /// <summary>
 /// The active endpoint is the dragged point; DrawJob.DrawPoint substitutes it for the matching
 /// edge end and draws that edge in purple.
 /// </summary>
 public PointCollection.Endpoint GetEditPathArrow() {
  SetEditing(true);
  return editPath.ActiveEndpoint;
 }
 public void SetEditPathArrow(PointCollection.Endpoint pyVal) {
  SetEditing(true);
  editPath.ActiveEndpoint = pyVal;
 }
 /// <summary>
 /// Turning editing on keeps an existing editPath, so a path built by Render is not replaced.
 /// Turning it off discards the edit copy without writing it back, which is CommitEdit's job.
 /// </summary>
 protected override void OnEditingChanged(bool resugs) {
  if (resugs) {
   if (basePath == null)
    basePath = new PointCollection();
   if (editPath == null)
    editPath = new PointCollection(basePath);
  }
  else
   editPath = null;
 }
 public override Bounds2 GetEditMode() {
  return base.GetEditMode();
 }
 /// <summary>
 /// Entering any mode other than Inactive resets the default style to Visible and drops both
 /// override maps.
 /// </summary>
 public override void SetMode(Bounds2 value) {
  base.SetMode(value);
  if (base.GetEditMode() != Bounds2.Inactive) {
   defaultStyle = HandleMode.Visible;
   vertexStyles = null;
   edgeStyles = null;
  }
 }
 /// <summary>
 /// Out-of-range indexes yield (NaN, NaN) rather than throwing; the call also creates basePath if
 /// it is null.
 /// </summary>
 public PointF GetPointLocation(int index) {
  if (index < 0 || index >= GetBasePath().Count)
   return new PointF(float.NaN, float.NaN);
  return GetBasePath()[index];
 }
 /// <summary>
 /// A vertex can carry a rounded corner only when the path has at least three points and, on an
 /// open path, the vertex is not an endpoint. With four open points, indexes 1 and 2 qualify while
 /// 0 and 3 do not.
 /// </summary>
 public bool HasCorner(int index) {
  if (basePath == null || basePath.Count <= 2)
   return false;
  if (index == 0 || index == basePath.Count - 1)
   if (!IsBasePathClosed())
    return false;
  return true;
 }
 public int GetSelectedIndex() {
  return selectedIndex;
 }
 public void SetSelectedIndex(int value) {
  selectedIndex = value;
 }
 public int Priority {
  get { return priority; }
  set { priority = value; }
 }
 public HandleMode GetDefaultStyle() {
  return defaultStyle;
 }
 /// <summary>
 /// Changing the default discards every per-index override, so set the default before filling
 /// GetVertexStyles or GetEdgeStyles.
 /// </summary>
 public void SetDefaultStyle(HandleMode value) {
  defaultStyle = value;
  vertexStyles = null;
  edgeStyles = null;
 }
 public Dictionary<int, HandleMode> GetVertexStyles() {
  if (vertexStyles == null)
   vertexStyles = new Dictionary<int, HandleMode>();
  return vertexStyles;
 }
 public Dictionary<int, HandleMode> GetEdgeStyles() {
  if (edgeStyles == null)
   edgeStyles = new Dictionary<int, HandleMode>();
  return edgeStyles;
 }
 /// <summary>
 /// Fills a DrawContext for this pass and skips work that no style would draw. It then picks the
 /// edit or base points, chooses a pen from the draw mode and shifts the new point collection by
 /// mtx. Finally it draws either index by index through DrawJob or as a single line.
 /// </summary>
 public override void Attach(Canvas glDrawer, IRefreshable cv, DrawMode2 dm, Vector2 mtx) {
  DrawContext context = new DrawContext();
  context.target = glDrawer;
  context.mode = dm;
  context.owner = this;
  // Shortcut matching DrawContext.IsDrawn when nothing is being edited and no overrides exist: the
  // Editing pass draws only a Hidden default and other passes only a Visible one, so the whole
  // shape can be skipped.
  if (GetEditMode() == Bounds2.Inactive) {
   if (vertexStyles == null || vertexStyles.Count == 0) {
    if (edgeStyles == null || edgeStyles.Count == 0) {
     if (context.mode == DrawMode2.Editing) {
      if (defaultStyle != HandleMode.Hidden)
       return;
     }
     else if (defaultStyle != HandleMode.Visible)
      return;
    }
   }
  }
  if (!((ISelectable)this).IsVisible())
   return;
  if (stroke == null)
   return;
  // The edit copy is used while editing, except in Moving mode, where only the Editing pass shows
  // it and other passes keep drawing the base path.
  if (((ISelectable)this).IsEditing() && (GetEditMode() != Bounds2.Moving || context.mode == DrawMode2.Editing)) {
   if (editPath == null || editPath.Count <= 1)
    return;
   // Translate below is applied to this new collection held by the context, not to editPath or
   // basePath.
   context.points = new PointCollection(editPath);
  }
  else {
   if (basePath == null || basePath.Count <= 1)
    return;
   context.points = new PointCollection(basePath);
  }
  StyleConfig xs = cv.Style;
  // Output-style passes use the shape's pen as is. Hover uses a pen built from stroke with the
  // highlight colour. Selected and Editing take colour and width from the style config, and any
  // other mode draws nothing.
  switch (context.mode) {
  case DrawMode2.Normal:
  case DrawMode2.Print:
  case DrawMode2.Preview:
  case DrawMode2.Export:
  case DrawMode2.Thumbnail:
   context.style = stroke;
   break;
  case DrawMode2.Hover:
   context.style = new PenSpec(stroke);
   context.style.Color = xs.HighlightColor;
   break;
  case DrawMode2.Selected:
   context.style = new PenSpec(xs.PrimaryStyle.FillColor, (float)xs.PrimaryStyle.cel());
   break;
  case DrawMode2.Editing:
   context.style = new PenSpec(xs.SecondaryStyle.FillColor, (float)xs.SecondaryStyle.cel());
   break;
  default:
   return;
  }
  context.points.Translate(mtx);
  // Despite its name, hitTest here decides per index whether an edge is drawn; it is not a mouse
  // test.
  context.hitTest = new IndexPredicate(context.IsVisibleControlPoint);
  // Three or more points, or a dragged endpoint, go through DrawJob so corners and edges are drawn
  // one index at a time. Otherwise exactly two points remain, because paths with one or zero
  // points returned earlier, and one line is drawn.
  if (context.points.Count >= 3 || context.points.ActiveEndpoint != null) {
   DrawJob job = new DrawJob();
   job.context = context;
   job.predicate = new IndexPredicate(context.IsIncludedControlPoint);
   job.pen = new PenSpec(stroke);
   // Edges touching the active endpoint are drawn with this purple pen built from the stroke.
   job.pen.Color = Color.Purple;
   Action<int> drawPoint = new Action<int>(job.DrawPoint);
   for (int i = 0; i < context.points.Count; i++)
    drawPoint(i);
   return;
  }
  if (context.hitTest(0))
   context.target.DrawLine(context.style, context.points[0], context.points[1]);
 }
 private float Dot(PointF v0, PointF v1) {
  return v0.X * v1.X + v0.Y * v1.Y;
 }
 private float Cross(PointF v0, PointF v1) {
  return v0.X * v1.Y - v0.Y * v1.X;
 }
 private float Length(PointF v) {
  return (float)Math.Sqrt(v.X * v.X + v.Y * v.Y);
 }
 private PointF Subtract(PointF v0, PointF v1) {
  return new PointF(v0.X - v1.X, v0.Y - v1.Y);
 }
 /// <summary>
 /// Compares squared distances: MeasureHit records squares, so epsilon is squared as well. A
 /// tolerance of 3 becomes 9, so a point 2.5 away (6.25) hits.
 /// </summary>
 public override bool HitTest(Graphics g, IRefreshable mtx, Point ptMouse, PointF ptPos, float epsilon) {
  HitInfo closestParam = new HitInfo();
  closestParam.PointDistance = float.MaxValue;
  closestParam.SegmentDistance = float.MaxValue;
  closestParam.CornerDistance = float.MaxValue;
  MeasureHit(g, mtx, ptMouse, ptPos, ref closestParam);
  epsilon *= epsilon;
  if (closestParam.PointDistance < epsilon || closestParam.SegmentDistance < epsilon || closestParam.CornerDistance < epsilon)
   return true;
  return false;
 }
 /// <summary>
 /// Lowers closestParam to the smallest squared distances from ptPos to bare vertices
 /// (PointDistance), to rounded-corner ends, chords or arcs (CornerDistance), and to points or
 /// connectors between vertices (SegmentDistance), with matching indexes. Values only shrink, so
 /// callers seed them with float.MaxValue. The scan returns early on an exact hit and leaves later
 /// entries unexamined.
 /// </summary>
 public void MeasureHit(Graphics g, IRefreshable mtx, Point ptMouse, PointF ptPos, ref HitInfo closestParam) {
  if (!((ISelectable)this).IsVisible())
   return;
  if (stroke == null)
   return;
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null || pis.Count <= 1)
   return;
  bool isClosed = pis.IsClosed;
  // ptPrev starts as the outgoing point of the last vertex so that, on a closed path, the first
  // iteration can test the closing connector.
  PointCollection.SegmentData item = pis.FindSegment(pis.Count - 1);
  PointF ptPrev = pis[pis.Count - 1];
  if (item != null)
   ptPrev = item.GetEnd();
  for (int i = 0; i < pis.Count; i++) {
   PointCollection.SegmentData itemVal = pis.FindSegment(i);
   PointF pt1 = pis[i];
   float dvx, dvy;
   if (itemVal == null) {
    dvx = pt1.X - ptPos.X;
    dvy = pt1.Y - ptPos.Y;
    float length = dvx * dvx + dvy * dvy;
    if (length < closestParam.PointDistance) {
     closestParam.PointDistance = length;
     closestParam.PointIndex = i;
    }
    if (length < closestParam.SegmentDistance) {
     closestParam.SegmentDistance = length;
     // On an open path the last vertex has no outgoing edge, so it is credited to the edge before
     // it.
     if (i == pis.Count - 1 && !isClosed)
      closestParam.SegmentIndex = i - 1;
     else
      closestParam.SegmentIndex = i;
    }
    // A zero distance cannot be beaten, so the scan stops.
    if (FloatComparer.AlmostEqual(length, 0f))
     return;
   }
   else {
    // With a rounded corner the vertex itself is off the path; the corner's start and end points
    // stand in for it.
    pt1 = itemVal.GetStart();
    dvx = pt1.X - ptPos.X;
    dvy = pt1.Y - ptPos.Y;
    float length = dvx * dvx + dvy * dvy;
    if (length < closestParam.CornerDistance) {
     closestParam.CornerDistance = length;
     closestParam.CornerIndex = i;
    }
    if (length < closestParam.SegmentDistance) {
     closestParam.SegmentDistance = length;
     if (i == pis.Count - 1 && !isClosed)
      closestParam.SegmentIndex = i - 1;
     else
      closestParam.SegmentIndex = i;
    }
    if (FloatComparer.AlmostEqual(length, 0f))
     return;
    PointF pt2 = itemVal.GetEnd();
    float ex = pt2.X - ptPos.X;
    float ey = pt2.Y - ptPos.Y;
    length = ex * ex + ey * ey;
    if (length < closestParam.CornerDistance) {
     closestParam.CornerDistance = length;
     closestParam.CornerIndex = i;
    }
    if (length < closestParam.SegmentDistance) {
     closestParam.SegmentDistance = length;
     // The corner's end point is credited to the edge leading into this vertex, which wraps to the
     // last index at vertex 0.
     if (i == 0)
      closestParam.SegmentIndex = pis.Count - 1;
     else
      closestParam.SegmentIndex = i - 1;
    }
    if (FloatComparer.AlmostEqual(length, 0f))
     return;
    // For a straight corner, ptPos is projected onto start to end with s = ((ptPos - start)·(end -
    // start)) / |end - start|². Start (0,0), end (4,0) and ptPos (1,2) give s = 0.25, foot (1,0)
    // and squared distance 4. Feet at or beyond either end are skipped because those ends were
    // already measured above.
    if (itemVal.IsLine()) {
     ex = pt2.X - pt1.X;
     ey = pt2.Y - pt1.Y;
     float dvxdvx_dvydvy = ex * ex + ey * ey;
     if (!FloatComparer.AlmostEqual((double)dvxdvx_dvydvy, 0d)) {
      float curved = ex * dvx + ey * dvy;
      float s = -(curved / dvxdvx_dvydvy);
      if (0f < s && s < 1f) {
       float px = s * ex + pt1.X;
       float py = s * ey + pt1.Y;
       float x = px - ptPos.X;
       float y = py - ptPos.Y;
       length = x * x + y * y;
       if (length < closestParam.CornerDistance) {
        closestParam.CornerDistance = length;
        closestParam.CornerIndex = i;
       }
       if (FloatComparer.AlmostEqual(length, 0f))
        return;
      }
     }
    }
    else {
     // For an arc, the angle of ptPos around the centre is brought into [start, start + 360)
     // degrees. Only inside the sweep does the squared radial gap count; a distance of 7 from the
     // centre on radius 5 gives 4.
     PointF v = new PointF(ptPos.X - itemVal.GetCenter().X, ptPos.Y - itemVal.GetCenter().Y);
     double deg = Math.Atan2(v.Y, v.X) * 180 / Math.PI;
     while (deg >= itemVal.GetStartAngle() + 360f)
      deg -= 360;
     while (deg < itemVal.GetStartAngle())
      deg += 360;
     if (deg < itemVal.GetStartAngle() + itemVal.GetSweepAngle()) {
      length = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y);
      length -= itemVal.GetRadius();
      length *= length;
      if (length < closestParam.CornerDistance) {
       closestParam.CornerDistance = length;
       closestParam.CornerIndex = i;
      }
      if (FloatComparer.AlmostEqual(length, 0f))
       return;
     }
    }
   }
   // ptPrevPrev keeps the previous vertex's outgoing point for the connector test below; ptPrev
   // then advances to this vertex's outgoing point.
   PointF ptPrevPrev = ptPrev;
   item = itemVal;
   ptPrev = pis[i];
   if (item != null)
    ptPrev = item.GetEnd();
   // The connector from the previous point to pt1 is tested only when it exists: always on closed
   // paths, and on open paths from the second vertex. At i == 0 it is the closing edge, the last index.
   if (i != 0 || isClosed) {
    float dv0x = ptPrevPrev.X - ptPos.X;
    float dv0y = ptPrevPrev.Y - ptPos.Y;
    float dv0xdv0x_dv0ydv0y = dv0x * dv0x + dv0y * dv0y;
    if (dv0xdv0x_dv0ydv0y < closestParam.SegmentDistance) {
     closestParam.SegmentDistance = dv0xdv0x_dv0ydv0y;
     closestParam.SegmentIndex = i == 0 ? pis.Count - 1 : i - 1;
    }
    // Projects ptPos onto the connector running from pt1 towards ptPrevPrev. With pt1 (0,0),
    // ptPrevPrev (10,0) and ptPos (4,3), s = 0.4, the foot is (4,0) and the squared distance is 9.
    dv0x = ptPrevPrev.X - pt1.X;
    dv0y = ptPrevPrev.Y - pt1.Y;
    float dv0dv0 = dv0x * dv0x + dv0y * dv0y;
    if (!FloatComparer.AlmostEqual((double)dv0dv0, 0d)) {
     float dv0xx = dv0x * dvx + dv0y * dvy;
     float s = -(dv0xx / dv0dv0);
     if (0f < s && s < 1f) {
      float px = s * dv0x + pt1.X;
      float py = s * dv0y + pt1.Y;
      float x = px - ptPos.X;
      float y = py - ptPos.Y;
      dv0xdv0x_dv0ydv0y = x * x + y * y;
      if (dv0xdv0x_dv0ydv0y < closestParam.SegmentDistance) {
       closestParam.SegmentDistance = dv0xdv0x_dv0ydv0y;
       closestParam.SegmentIndex = i == 0 ? pis.Count - 1 : i - 1;
      }
      if (FloatComparer.AlmostEqual(dv0xdv0x_dv0ydv0y, 0f))
       return;
     }
    }
   }
  }
 }
 /// <summary>
 /// One separating-axis check: the box's projected half-extents (vertex0, vertex1) plus the axis's
 /// own squared length are compared with the projected centre offset v. False means this axis
 /// separates the two shapes.
 /// </summary>
 private bool OverlapsOnAxis(Vector2 axis, Vector2 vertex0, Vector2 vertex1, Vector2 v) {
  double axisLenSq = (double)axis.GetX() * (double)axis.GetX() + (double)axis.GetY() * (double)axis.GetY();
  double r0 = Math.Abs((double)axis.GetX() * (double)vertex0.GetX() + (double)axis.GetY() * (double)vertex0.GetY());
  r0 += Math.Abs((double)axis.GetX() * (double)vertex1.GetX() + (double)axis.GetY() * (double)vertex1.GetY());
  double vLen = Math.Abs((double)axis.GetX() * (double)v.GetX() + (double)axis.GetY() * (double)v.GetY());
  return vLen <= axisLenSq + r0;
 }
 /// <summary>
 /// Builds a box around the segment: h is half the segment vector, vh is h turned by 90 degrees and
 /// scaled to length width, and v runs from the segment midpoint to center. A segment (0,0) to
 /// (10,0) with width 2 gives h (5,0), vh (0,2) and a 10 by 4 box.
 /// </summary>
 private bool SegmentIntersectsBox(PointF pp0, PointF pp1, Vector2 vertex0, Vector2 vertex1, PointF center, float width) {
  Vector2 h = new Vector2((pp1.X - pp0.X) / 2, (pp1.Y - pp0.Y) / 2);
  float hLen = (float)Math.Sqrt(h.GetX() * h.GetX() + h.GetY() * h.GetY()) / width;
  Vector2 vh = new Vector2(-h.GetY() / hLen, h.GetX() / hLen);
  PointF medium = new PointF((pp0.X + pp1.X) / 2, (pp0.Y + pp1.Y) / 2);
  Vector2 v = new Vector2(center.X - medium.X, center.Y - medium.Y);
  if (!OverlapsOnAxis(vertex0, h, vh, v))
   return false;
  if (!OverlapsOnAxis(vertex1, h, vh, v))
   return false;
  // When h lies along the x or y axis, the code stops after the first two checks and reports an
  // overlap.
  if (FloatComparer.AlmostEqual(h.GetX(), 0f) || FloatComparer.AlmostEqual(h.GetY(), 0f))
   return true;
  if (!OverlapsOnAxis(h, vertex0, vertex1, v))
   return false;
  if (!OverlapsOnAxis(vh, vertex0, vertex1, v))
   return false;
  return true;
 }
 /// <summary>
 /// Straight corners are delegated to SegmentIntersectsBox. For arcs, the box is taken as the
 /// axis-aligned rectangle of 2|vertex1.X| by 2|vertex0.Y| around center. A hit is reported if the
 /// arc's start lies inside it, or if the circle crosses one of its four sides at an angle within
 /// the arc.
 /// </summary>
 private bool SegmentDataIntersectsBox(PointCollection.SegmentData arcVal, Vector2 vertex0, Vector2 vertex1, PointF center, float width) {
  ArcRange range = new ArcRange();
  if (arcVal.IsLine())
   return SegmentIntersectsBox(arcVal.GetStart(), arcVal.GetEnd(), vertex0, vertex1, center, width);
  float lengthX = (vertex1.GetX() < 0 ? -vertex1.GetX() : vertex1.GetX()) * 2f;
  float lengthY = (vertex0.GetY() < 0 ? -vertex0.GetY() : vertex0.GetY()) * 2f;
  RectangleF rect = new RectangleF(center.X - lengthX / 2, center.Y - lengthY / 2, lengthX, lengthY);
  if (rect.Contains(arcVal.GetStart()))
   return true;
  #region Line to circle
  // ArcRange works in radians, while SegmentData angles are in degrees.
  range.startAngle = arcVal.GetStartAngle() * Math.PI / 180;
  range.endAngle = (arcVal.GetStartAngle() + arcVal.GetSweepAngle()) * Math.PI / 180;
  PointF tmp = arcVal.GetCenter();
  // Shifts the rectangle so that the arc centre is the origin, letting each side meet the circle
  // at x² + y² = r².
  rect.Offset(-tmp.X, -tmp.Y);
  double r2 = arcVal.GetRadius() * arcVal.GetRadius();
  CirclePointTest testCircle = new CirclePointTest(range.IsOnArc);
  // Side x = Left meets the circle at y = ±√(r² - Left²); r 5 and Left 3 give y = ±4. Each root is
  // kept only if it lies within Top..Bottom and on the arc, and the negative root is skipped when
  // it is zero.
  double dx2 = r2 - rect.Left * rect.Left;
  double dy;
  if (dx2 >= 0) {
   dy = Math.Sqrt(dx2);
   if (rect.Top <= dy && dy <= rect.Bottom && testCircle(rect.Left, dy))
    return true;
   if (dy != 0) {
    dy = -dy;
    if (rect.Top <= dy && dy <= rect.Bottom && testCircle(rect.Left, dy))
     return true;
   }
  }
  // Same test for the right side; dx holds the y value here.
  dx2 = r2 - rect.Right * rect.Right;
  double dx;
  if (dx2 >= 0) {
   dx = Math.Sqrt(dx2);
   if (rect.Top <= dx && dx <= rect.Bottom && testCircle(rect.Right, dx))
    return true;
   if (dx != 0) {
    dx = -dx;
    if (rect.Top <= dx && dx <= rect.Bottom && testCircle(rect.Right, dx))
     return true;
   }
  }
  // The top and bottom sides solve for x instead, keeping roots within Left..Right.
  double dy2 = r2 - rect.Top * rect.Top;
  if (dy2 >= 0) {
   dx = Math.Sqrt(dy2);
   dy = rect.Top;
   if (rect.Left <= dx && dx <= rect.Right && testCircle(dx, dy))
    return true;
   if (dx != 0) {
    dx = -dx;
    if (rect.Left <= dx && dx <= rect.Right && testCircle(dx, dy))
     return true;
   }
  }
  dy2 = r2 - rect.Bottom * rect.Bottom;
  if (dy2 >= 0) {
   dx = Math.Sqrt(dy2);
   dy = rect.Bottom;
   if (rect.Left <= dx && dx <= rect.Right && testCircle(dx, dy))
    return true;
   if (dx != 0) {
    dx = -dx;
    if (rect.Left <= dx && dx <= rect.Right && testCircle(dx, dy))
     return true;
   }
  }
  return false;
  #endregion Line to circle
 }
 /// <summary>
 /// Tests each edge of the edit or base path against the box given by v2, v3 and normal. Each edge
 /// becomes a band whose half-width is the stroke width times the viewport fit scale.
 /// </summary>
 public override bool Intersects(Graphics g, IRefreshable mtx,
  Vector2 v0, Vector2 v1, PointF center, Vector2 v2, Vector2 v3, PointF normal) {
  if (!((ISelectable)this).IsVisible())
   return false;
  if (stroke == null)
   return false;
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null || pis.Count <= 1)
   return false;
  bool isClosed = pis.IsClosed;
  float epsilon = stroke.Width * mtx.Viewport.GetFitScale();
  for (int i = 0; i < pis.Count; i++) {
   // j is the next vertex: on an open path the last vertex has no edge and the loop ends, while on
   // a closed one it wraps to 0.
   int j = i + 1;
   if (j == pis.Count) {
    if (!isClosed)
     break;
    j = 0;
   }
   PointCollection.SegmentData arc1Val = pis.FindSegment(i);
   PointF pt1 = pis[i];
   if (arc1Val != null) {
    if (SegmentDataIntersectsBox(arc1Val, v2, v3, normal, epsilon))
     return true;
    // The straight connector runs from this corner's end, or the bare vertex, to the next corner's
    // start, or the next vertex.
    pt1 = arc1Val.GetEnd();
   }
   PointCollection.SegmentData arc2Val = pis.FindSegment(j);
   PointF pt2 = pis[j];
   if (arc2Val != null)
    pt2 = arc2Val.GetStart();
   if (SegmentIntersectsBox(pt1, pt2, v2, v3, normal, epsilon))
    return true;
  }
  return false;
 }
 /// <summary>
 /// Straight corners always pass, since IsInside checks their points separately. For arcs, the
 /// start and end angles become quarter-turn numbers. For each quarter from stQ to edQ, the point
 /// (R,0), (0,R), (-R,0) or (0,-R), chosen by the quarter modulo 4, must lie in rect. A 0° start
 /// with a 90° sweep gives stQ 1 and edQ 1, so only (0,R) is checked.
 /// </summary>
 private bool ArcInsideRect(PointCollection.SegmentData arcVal, RectangleF rect) {
  if (arcVal.IsLine())
   return true;
  #region Circle to rectangle
  double stDeg = arcVal.GetStartAngle() * Math.PI / 180;
  int stQ;
  if (stDeg < Math.PI / 2) stQ = 1;
  else if (stDeg < Math.PI) stQ = 2;
  else if (stDeg < Math.PI * 1.5) stQ = 3;
  else stQ = 4;
  double edDeg = (arcVal.GetStartAngle() + arcVal.GetSweepAngle()) * Math.PI / 180;
  int edQ;
  if (edDeg < Math.PI / 2) edQ = 0;
  else if (edDeg < Math.PI) edQ = 1;
  else if (edDeg < Math.PI * 1.5) edQ = 2;
  else if (edDeg < Math.PI * 2) edQ = 3;
  else if (edDeg < Math.PI * 2.5) edQ = 4;
  else if (edDeg < Math.PI * 3) edQ = 5;
  else if (edDeg < Math.PI * 3.5) edQ = 6;
  else edQ = 7;
  PointF ptCenter = new PointF();
  for (int i = stQ; i <= edQ; i++) {
   switch (i % 4) {
   case 0:
    ptCenter = new PointF(arcVal.GetRadius(), 0);
    break;
   case 1:
    ptCenter = new PointF(0, arcVal.GetRadius());
    break;
   case 2:
    ptCenter = new PointF(-arcVal.GetRadius(), 0);
    break;
   case 3:
    ptCenter = new PointF(0, -arcVal.GetRadius());
    break;
   }
   if (!rect.Contains(ptCenter))
    return false;
  }
  return true;
  #endregion Circle to rectangle
 }
 /// <summary>
 /// Every vertex, corner end and next corner start must lie inside rectf. A null path is never
 /// inside, while an empty one passes because nothing is checked.
 /// </summary>
 public override bool IsInside(Graphics g, IRefreshable mtx, Rectangle rect, RectangleF rectf) {
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null)
   return false;
  for (int i = 0; i < pis.Count; i++) {
   PointCollection.SegmentData item = pis.FindSegment(i);
   PointF pt = pis[i];
   if (item != null) {
    if (!ArcInsideRect(item, rectf))
     return false;
    pt = item.GetEnd();
   }
   if (!rectf.Contains(pt))
    return false;
   int j = i + 1;
   if (j == pis.Count)
    j = 0;
   PointCollection.SegmentData itemVal = pis.FindSegment(j);
   if (itemVal != null && !rectf.Contains(itemVal.GetStart()))
    return false;
  }
  return true;
 }
 /// <summary>
 /// Scans from the last index down and snaps ptPos to the first vertex or rounded-corner start
 /// within epsilon, so higher indexes win ties. Being within epsilon of the previous corner's end
 /// also snaps, but to this vertex's point. Inactive shapes and null strokes never snap.
 /// </summary>
 public override bool TrySnap(Graphics g, IRefreshable mtx, ref PointF ptPos, float epsilon) {
  if (stroke == null)
   return false;
  if (GetEditMode() == Bounds2.Inactive)
   return false;
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null)
   return false;
  for (int i = pis.Count - 1; i >= 0; i--) {
   PointCollection.SegmentData item = pis.FindSegment(i);
   PointF pt = pis[i];
   if (item != null)
    pt = item.GetStart();
   PointF dv = Subtract(ptPos, pt);
   if (Length(dv) <= epsilon) {
    ptPos = pt;
    return true;
   }
   PointCollection.SegmentData itemPrev;
   // At index 0 the previous corner is the one at the last index, on open and closed paths alike.
   if (i - 1 < 0)
    itemPrev = pis.FindSegment(pis.Count - 1);
   else
    itemPrev = pis.FindSegment(i - 1);
   if (itemPrev != null) {
    dv = Subtract(ptPos, itemPrev.GetEnd());
    if (Length(dv) <= epsilon) {
     ptPos = pt;
     return true;
    }
   }
  }
  return false;
 }
 /// <summary>
 /// This and the serialization, import, clone and copy overrides below report false or null for
 /// this shape type.
 /// </summary>
 public override bool LoadXml(XmlNode xmlNode, StyleConfig xs, Dictionary<int, string> dicMtlString) {
  return false;
 }
 public override bool SaveXml(XmlNode xmlNode, StyleConfig xs, Dictionary<int, string> dicMtlString) {
  return false;
 }
 public override bool ReadBinary(Stream s, StyleConfig xs, ExportFormat category, float width, int level) {
  return false;
 }
 public override bool WriteBinary(Stream s, StyleConfig xs, ExportFormat category, PointF ptScale, float ang) {
  return false;
 }
 public override bool Import(DataModel elem, Graphics g, StyleConfig xs, PointF ptScale, float ang) {
  return false;
 }
 public override bool Validate(StyleConfig xs) {
  return true;
 }
 public override void Bind(IRefreshable mtx) {
 }
 /// <summary>
 /// Widens vMin and vMax to include every stored point, so callers must seed them beforehand.
 /// Rounded-corner arcs add nothing beyond their points.
 /// </summary>
 public override void Drag(Graphics g, IRefreshable mtx, ref PointF vMin, ref PointF vMax) {
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null)
   return;
  foreach (PointF pointVal in pis) {
   if (vMin.X > pointVal.X)
    vMin.X = pointVal.X;
   if (vMin.Y > pointVal.Y)
    vMin.Y = pointVal.Y;
   if (vMax.X < pointVal.X)
    vMax.X = pointVal.X;
   if (vMax.Y < pointVal.Y)
    vMax.Y = pointVal.Y;
  }
 }
 public override IShape Clone() {
  return null;
 }
 public override bool CopyTo(IShape q) {
  return false;
 }
 public override void GetSize(ref int odd, ref int even) {
 }
 /// <summary>
 /// Rebuilds editPath from basePath transformed by action around axis0 and basePt, with scale 1 in
 /// Translate mode and scaleX otherwise. Corner radii are gathered per index and passed through the
 /// same transform only when one is non-zero. Positive results are then set on editPath, and other
 /// indexes get no radius.
 /// </summary>
 public override void Render(Graphics g, IRefreshable mtx, PointF axis0, TransformMatrix action, EditorHost.MoveMode mode, float scaleX,
  PointF basePt) {
  // An empty or missing base path leaves nothing to edit, so the edit copy is cleared.
  if (basePath == null || basePath.Count == 0) {
   editPath = null;
   return;
  }
  PointF[] points = basePath.ToArray();
  if (mode == EditorHost.MoveMode.Translate)
   ISelectable.TransformPoints(points, axis0, action, 1.0f, basePt);
  else
   ISelectable.TransformPoints(points, axis0, action, scaleX, basePt);
  editPath = new PointCollection(points, basePath.IsClosed);
  float[] ds = new float[points.Length];
  bool isAllZero = true;
  for (int i = 0; i < ds.Length; i++) {
   PointCollection.SegmentData item = basePath.FindSegment(i);
   if (item == null)
    ds[i] = 0;
   else {
    ds[i] = item.GetRadius();
    if (ds[i] != 0)
     isAllZero = false;
   }
  }
  if (!isAllZero) {
   if (mode == EditorHost.MoveMode.Translate)
    ISelectable.TransformPoints(ds, axis0, action, 1.0f, basePt);
   else
    ISelectable.TransformPoints(ds, axis0, action, scaleX, basePt);
   for (int i = 0; i < ds.Length; i++) {
    if (ds[i] > 0)
     editPath.EnsureIndexer().SetCornerRadius(i, ds[i]);
   }
  }
 }
 /// <summary>
 /// Writes the edit copy back. An empty or missing edit copy instead empties basePath in place, so
 /// the object returned by GetBasePath stays the same.
 /// </summary>
 protected override void CommitEdit() {
  if (editPath == null || editPath.Count == 0) {
   if (basePath != null)
    basePath.Clear();
   return;
  }
  basePath = new PointCollection(editPath);
 }
 /// <summary>
 /// Sums, per vertex, the rounded corner (chord for a line, R times the sweep in radians for an
 /// arc) and the straight connector to the next vertex. Open paths stop before the last vertex, and
 /// closed ones include the connector back to 0: points (0,0), (3,0), (3,4) give 7 open and 12
 /// closed.
 /// </summary>
 public decimal GetLength() {
  PointCollection pis;
  if (((ISelectable)this).IsEditing())
   pis = editPath;
  else
   pis = basePath;
  if (pis == null || pis.Count <= 1)
   return 0;
  double sumLength = 0;
  // Reads as (closed and i < Count) or i < Count - 1, because && binds tighter than ||.
  for (int i = 0; pis.IsClosed && i < pis.Count || i < pis.Count - 1; i++) {
   PointCollection.SegmentData item = pis.FindSegment(i);
   PointF pt = pis[i];
   if (item != null) {
    if (item.IsLine()) {
     PointF pt0 = item.GetStart();
     PointF pt1 = item.GetEnd();
     double dx = pt0.X - pt1.X;
     double dy = pt0.Y - pt1.Y;
     sumLength += Math.Sqrt(dx * dx + dy * dy);
    }
    else {
     double rad = item.GetSweepAngle() * Math.PI / 180;
     sumLength += item.GetRadius() * rad;
    }
    pt = item.GetEnd();
   }
   PointCollection.SegmentData itemNext = pis.FindSegment((i + 1) % pis.Count);
   PointF ptNext = pis[(i + 1) % pis.Count];
   if (itemNext != null)
    ptNext = itemNext.GetStart();
   double dvx = pt.X - ptNext.X;
   double dvy = pt.Y - ptNext.Y;
   sumLength += Math.Sqrt(dvx * dvx + dvy * dvy);
  }
  return (decimal)sumLength;
 }
 /// <summary>
 /// Private pass-throughs to the base mode accessors, bypassing the overrides in this class.
 /// </summary>
 private Bounds2 GetBaseAppliedStroke() {
  return base.GetEditMode();
 }
 private void SetBaseAppliedStroke(Bounds2 bsArrow) {
  base.SetMode(bsArrow);
 }
 private sealed partial class DrawContext {
  /// <summary>
  /// Translated points of the path being drawn; indexes passed to the predicates refer to them.
  /// </summary>
  public PointCollection points;
  public PenSpec style;
  /// <summary>
  /// Attach sets this to IsVisibleControlPoint.
  /// </summary>
  public IndexPredicate hitTest;
  public PathShape owner;
  public Canvas target;
  /// <summary>
  /// Current pass; IsDrawn uses it to choose between Hidden and Visible.
  /// </summary>
  public DrawMode2 mode;
  /// <summary>
  /// While one part is edited, the Editing pass draws only the parts styled Hidden and the other
  /// passes only those styled Visible; otherwise every part is drawn.
  /// </summary>
  private bool IsDrawn(Dictionary<int, HandleMode> styles, int index) {
   if (owner.GetEditMode() != Bounds2.Inactive)
    return true;
   HandleMode style;
   // Indexes without an override fall back to the owner's default style.
   if (styles == null || !styles.TryGetValue(index, out style))
    style = owner.defaultStyle;
   if (mode == DrawMode2.Editing)
    return style == HandleMode.Hidden;
   return style == HandleMode.Visible;
  }
  /// <summary>
  /// Whether edge index (from vertex index to the next) is drawn in this pass.
  /// </summary>
  public bool IsVisibleControlPoint(int index) {
   return IsDrawn(owner.vertexStyles, index);
  }
  /// <summary>
  /// Whether the rounded corner at vertex index is drawn in this pass.
  /// </summary>
  public bool IsIncludedControlPoint(int index) {
   return IsDrawn(owner.edgeStyles, index);
  }
 }
 private sealed partial class DrawJob {
  public DrawContext context;
  /// <summary>
  /// Set to IsIncludedControlPoint; it gates rounded corners, while context.hitTest gates edges.
  /// </summary>
  public IndexPredicate predicate;
  public PenSpec pen;
  /// <summary>
  /// Draws the rounded corner at vertex index and the edge to the next vertex; an edge ending
  /// at the dragged point is drawn in this job's pen.
  /// </summary>
  public void DrawPoint(int index) {
   PointCollection points = context.points;
   int count = points.Count;
   PointCollection.SegmentData corner = points.FindSegment(index);
   if (corner != null && predicate(index))
    context.target.DrawArc(context.style, corner.GetCenter(), corner.GetRadius(), corner.GetStartAngle(), corner.GetSweepAngle());
   // The last vertex of an open path has no outgoing edge, though its corner may already have been
   // drawn.
   if (index >= count - 1 && !points.IsClosed)
    return;
   if (!context.hitTest(index))
    return;
   // On closed paths the last index connects back to 0.
   int next = (index + 1) % count;
   PointCollection.SegmentData nextCorner = points.FindSegment(next);
   PointF start = corner != null ? corner.GetEnd() : points[index];
   PointF end = nextCorner != null ? nextCorner.GetStart() : points[next];
   PenSpec edgePen = context.style;
   if (points.ActiveEndpoint != null) {
    if (points.ActiveEndpoint.index == index) {
     start = points.ActiveEndpoint.point;
     edgePen = pen;
    }
    else if (points.ActiveEndpoint.index == next) {
     end = points.ActiveEndpoint.point;
     edgePen = pen;
    }
   }
   context.target.DrawLine(edgePen, start, end);
  }
 }
 private sealed partial class ArcRange {
  /// <summary>
  /// Both in radians; endAngle is startAngle plus the sweep.
  /// </summary>
  public double startAngle;
  public double endAngle;
  /// <summary>
  /// Whether the direction of (x, y) from the centre lies within the arc.
  /// </summary>
  public bool IsOnArc(double x, double y) {
   // Atan2 is brought into [startAngle, startAngle + 2π). With a start of 3π/2 and a point at
   // (1,0), the angle becomes 2π, which passes when endAngle is at least 2π.
   double angle = Math.Atan2(y, x);
   while (angle < startAngle)
    angle += 2 * Math.PI;
   while (angle >= startAngle + 2 * Math.PI)
    angle -= 2 * Math.PI;
   return angle <= endAngle;
  }
 }
 /// <summary>
 /// Per-index test used by DrawContext and DrawJob to decide what is drawn.
 /// </summary>
 private delegate bool IndexPredicate(int index);
 /// <summary>
 /// Tests a point relative to the arc centre; it is bound to ArcRange.IsOnArc.
 /// </summary>
 private delegate bool CirclePointTest(double x, double y);
}
