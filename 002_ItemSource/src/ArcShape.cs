/*
 * Models a circular or elliptical arc for an editor canvas. It draws the arc, tests pointer hits,
 * rectangle crossing and containment, snaps points to its ends, reports its bounding box and turns
 * a move or scale transform into new geometry. It keeps two ArcGeometry records: the committed one
 * in mj_arc and an editing copy in mj_pending_arc, which OnEditingChanged creates from the
 * committed one and drops, and which CommitEdit copies back. Drawing and the hit, crossing,
 * containment, snap and box tests read the editing copy while editing and the committed one
 * otherwise (Attach makes an exception while Moving), then pass the angles through
 * Canvas.NormalizeArc. As the code uses them, start tilts the ellipse axes, sweep is the angle
 * where the arc begins and rotation is how far it runs, so the arc ends at sweep + rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

internal sealed partial class ArcShape : ReferenceSlot {
    /// <summary>
    /// Pen for the normal, print, export, clipboard and thumbnail passes. When it is null the shape
    /// draws nothing, and no hit, crossing, containment or snap test succeeds.
    /// </summary>
    private PenSpec mj_stroke;
    /// <summary>
    /// Committed geometry. The plain getters return zero values when it is null, and each plain
    /// setter first creates a default one with radius 1 by 1, so a single field can be set.
    /// </summary>
    private ArcGeometry mj_arc;
    /// <summary>
    /// Editing copy of mj_arc. It is created by OnEditingChanged(true) or Render and dropped by
    /// OnEditingChanged(false); the Pending accessors dereference it without a null check.
    /// </summary>
    private ArcGeometry mj_pending_arc;
    /// <summary>
    /// Chooses the drawing pass while the shape is being created. Attach draws the secondary pass
    /// only when this is Editing, and every other pass only when it is Normal. SetMode resets it to
    /// Normal once the mode leaves Creating.
    /// </summary>
    public HandleMode HitMode = HandleMode.Normal;

    /// <summary>
    /// With initialize false all fields stay null. The accessors and OnEditingChanged create a
    /// default geometry on demand, but with a null stroke the shape is neither drawn nor hit.
    /// </summary>
    internal ArcShape(bool initialize = true) {
        if (initialize) {
            mj_stroke = new PenSpec();
            mj_pending_arc = null;
            mj_arc = new ArcGeometry();
        }
    }
    /// <summary>
    /// Colour-only stroke. oc becomes Center, sz becomes Radius and st becomes StartAngle of the
    /// committed geometry; no editing copy exists yet.
    /// </summary>
    public ArcShape(Color      col,
                    PointF     oc,
                    SizeF      sz,
                    float      st,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(col);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, sz, st, sweep, rotation);
    }
    /// <summary>
    /// Overloads that take a single size build equal radii, both set to size, with StartAngle 0.
    /// </summary>
    public ArcShape(Color      col,
                    PointF     oc,
                    float      size,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(col);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, new SizeF(size, size), 0f, sweep, rotation);
    }
    /// <summary>
    /// Same as the first colour overload, but with an explicit pen width.
    /// </summary>
    public ArcShape(Color      col,
                    float      width,
                    PointF     oc,
                    SizeF      sz,
                    float      st,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(col, width);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, sz, st, sweep, rotation);
    }
    public ArcShape(Color      col,
                    float      width,
                    PointF     oc,
                    float      size,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(col, width);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, new SizeF(size, size), 0f, sweep, rotation);
    }
    /// <summary>
    /// The stroke is a new PenSpec built from pen, not the pen object itself.
    /// </summary>
    public ArcShape(PenSpec    pen,
                    PointF     oc,
                    SizeF      sz,
                    float      st,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(pen);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, sz, st, sweep, rotation);
    }
    public ArcShape(PenSpec    pen,
                    PointF     oc,
                    float      size,
                    float      sweep    = 0f,
                    float      rotation = 0f) {
        mj_stroke = new PenSpec(pen);
        mj_pending_arc = null;
        mj_arc = new ArcGeometry(oc, new SizeF(size, size), 0f, sweep, rotation);
    }
    /// <summary>
    /// The display text is looked up from the string resources by a numeric key.
    /// </summary>
    public override string ToString() {
        return StringResourceLoader.LookupString(-622453586);
    }
    public override ShapeKind GetKind() {
        return ShapeKind.Arc;
    }
    protected override void ReleaseResources() {
        base.ReleaseResources();
    }
#region Colective Quantity
    public PenSpec Stroke() {
        return mj_stroke;
    }
    /// <summary>
    /// The plain getters read only the committed geometry, never the editing copy, and return an
    /// empty point, an empty size or 0 when no geometry exists.
    /// </summary>
    public PointF Center() {
        if (mj_arc == null) {
            return new PointF();
        }
        return mj_arc.Center;
    }
    /// <summary>
    /// The plain setters first create a default committed geometry when none exists, so a new one
    /// has radius 1 by 1 and zero angles apart from the value being set.
    /// </summary>
    public void Center(PointF value) {
        if (mj_arc == null) {
            mj_arc = new ArcGeometry();
        }
        mj_arc.Center = value;
    }
    public SizeF Radius() {
        if (mj_arc == null) {
            return new SizeF();
        }
        return mj_arc.Radius;
    }
    public void Radius(SizeF value) {
        if (mj_arc == null) {
            mj_arc = new ArcGeometry();
        }
        mj_arc.Radius = value;
    }
    public float StartAngle() {
        if (mj_arc == null) {
            return 0f;
        }
        return mj_arc.StartAngle;
    }
    public void StartAngle(float value) {
        if (mj_arc == null) {
            mj_arc = new ArcGeometry();
        }
        mj_arc.StartAngle = value;
    }
    public float SweepAngle() {
        if (mj_arc == null) {
            return 0f;
        }
        return mj_arc.SweepAngle;
    }
    public void SweepAngle(float value) {
        if (mj_arc == null) {
            mj_arc = new ArcGeometry();
        }
        mj_arc.SweepAngle = value;
    }
    public float Rotation() {
        if (mj_arc == null) {
            return 0f;
        }
        return mj_arc.Rotation;
    }
    public void Rotation(float value) {
        if (mj_arc == null) {
            mj_arc = new ArcGeometry();
        }
        mj_arc.Rotation = value;
    }
    /// <summary>
    /// Each Pending accessor first turns editing on and then reads or writes mj_pending_arc
    /// directly. OnEditingChanged(true) is where that copy is made, so these accessors depend on it
    /// already existing.
    /// </summary>
    public PointF PendingCenter() {
        SetEditing(true);
        return mj_pending_arc.Center;
    }
    public void PendingCenter(PointF value) {
        SetEditing(true);
        mj_pending_arc.Center = value;
    }
    public SizeF PendingRadius() {
        SetEditing(true);
        return mj_pending_arc.Radius;
    }
    public void PendingRadius(SizeF value) {
        SetEditing(true);
        mj_pending_arc.Radius = value;
    }
    public float PendingStartAngle() {
        SetEditing(true);
        return mj_pending_arc.StartAngle;
    }
    public void PendingStartAngle(float value) {
        SetEditing(true);
        mj_pending_arc.StartAngle = value;
    }
    public float PendingSweepAngle() {
        SetEditing(true);
        return mj_pending_arc.SweepAngle;
    }
    public void PendingSweepAngle(float value) {
        SetEditing(true);
        mj_pending_arc.SweepAngle = value;
    }
    public float PendingRotation() {
        SetEditing(true);
        return mj_pending_arc.Rotation;
    }
    public void PendingRotation(float value) {
        SetEditing(true);
        mj_pending_arc.Rotation = value;
    }
#endregion Colective Quantity
    /// <summary>
    /// Turning editing on keeps any existing editing copy, so pending changes survive a repeated
    /// enable; a missing copy is made from the committed geometry, which is itself created first if
    /// absent. Turning editing off drops the copy without writing it back; CommitEdit is the step
    /// that moves pending values into mj_arc.
    /// </summary>
    protected override void OnEditingChanged(bool enabled) {
        if (enabled) {
            if (mj_arc == null) {
                mj_arc = new ArcGeometry();
            }
            if (mj_pending_arc == null) {
                mj_pending_arc = new ArcGeometry(mj_arc);
            }
        } else {
            mj_pending_arc = null;
        }
    }
    public override Bounds2 GetEditMode() {
            return base.GetEditMode();
    }
    /// <summary>
    /// Any mode other than Creating resets HitMode, so a value chosen during creation does not hide
    /// the shape in later drawing passes.
    /// </summary>
    public override void SetMode(Bounds2 value) {
            base.SetMode(value);
            if (base.GetEditMode() != Bounds2.Creating) {
                HitMode = HandleMode.Normal;
            }
    }
    /// <summary>
    /// Draws the arc for one pass. The offset shifts only the centre, and the flags from
    /// NormalizeArc pick one of four canvas calls.
    /// </summary>
    public override void Attach(Canvas canvas, IRefreshable host, DrawMode2 mode, Vector2 offset) {
        // While creating, the shape shows in only one kind of pass. With Editing it appears only
        // in the secondary pass, with Normal only in the others, and with any other HitMode value
        // it is hidden.
        if (base.GetEditMode() == Bounds2.Creating) {
            if (mode == DrawMode2.Secondary) {
                if (HitMode != HandleMode.Editing) {
                    return;
                }
            } else if (HitMode != HandleMode.Normal) {
                return;
            }
        }
        if (!((ISelectable)this).IsVisible()) {
            return;
        }
        if (mj_stroke == null) {
            return;
        }
        StyleConfig style = host.Style;
        PenSpec pen;
        // Output passes use the shape's own stroke. Highlight, selected and secondary passes use a
        // width-3 pen coloured from the host style, and any pass not listed draws nothing.
        switch (mode) {
        default:
            return;
        case DrawMode2.Normal:
        case DrawMode2.Print:
        case DrawMode2.Export:
        case DrawMode2.Clipboard:
        case DrawMode2.Thumbnail:
            pen = mj_stroke;
            break;
        case DrawMode2.Highlight:
            pen = new PenSpec(style.HighlightColor, 3f);
            break;
        case DrawMode2.Selected:
            pen = new PenSpec(style.PrimaryStyle.FillColor, 3f);
            break;
        case DrawMode2.Secondary:
            pen = new PenSpec(style.SecondaryStyle.FillColor, 3f);
            break;
        }
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        // While editing, the editing copy is drawn. In Moving mode only the secondary pass shows
        // it, and the other passes keep the committed shape.
        if (((ISelectable)this).IsEditing() && (base.GetEditMode() != Bounds2.Moving || mode == DrawMode2.Secondary)) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        // Radii and angles are drawn unchanged; only the centre is moved by the offset.
        center.X += offset.GetX();
        center.Y += offset.GetY();
        bool isFullCircle, isEllipse;
        // NormalizeArc may rewrite the three angles. It reports two flags that select among the
        // four calls below, and the circle calls use radius.Width alone.
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        if (isEllipse) {
            if (isFullCircle) {
                // A full ellipse receives start as its only angle, which matches its use elsewhere
                // as the tilt of the axes.
                canvas.DrawEllipse(pen, center, radius, start);
                return;
            }
            canvas.DrawEllipticArc(pen, center, radius, start, sweep, rotation);
            return;
        }
        if (isFullCircle) {
            canvas.DrawCircle(pen, center, radius.Width);
            return;
        }
        canvas.DrawArc(pen, center, radius.Width, sweep, rotation);
    }
    /// <summary>
    /// UpdateHitResult works in squared distances, so the tolerance is squared before comparing.
    /// With tolerance 3 the limit is 9, and a point 2 units from the curve (squared, 4) is a hit.
    /// Both distances start at float.MaxValue, so any finite result replaces them.
    /// </summary>
    public override bool HitTest(Graphics graphics, IRefreshable host, Point screenPoint, PointF point, float tolerance) {
        HitInfo hit = new HitInfo();
        hit.PointDistance = float.MaxValue;
        hit.SegmentDistance = float.MaxValue;
        UpdateHitResult(graphics, host, screenPoint, point, ref hit);
        tolerance *= tolerance;
        return hit.PointDistance < tolerance || hit.SegmentDistance < tolerance;
    }
    /// <summary>
    /// Lowers hit.PointDistance and hit.SegmentDistance (both squared) only when this arc is closer
    /// than the values already there, so one HitInfo can gather the nearest result over several
    /// shapes. Endpoints of a partial arc set PointIndex 0 or 1, and SegmentIndex is always set to
    /// 0. Unlike Attach, it uses the editing copy in every edit mode.
    /// </summary>
    public void UpdateHitResult(Graphics graphics, IRefreshable host, Point screenPoint, PointF point, ref HitInfo hit) {
        if (!((ISelectable)this).IsVisible()) {
            return;
        }
        if (mj_stroke == null) {
            return;
        }
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        if (((ISelectable)this).IsEditing()) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        PointF delta = new PointF(point.X - center.X, point.Y - center.Y);
        float distance = (float)Math.Sqrt((double)(delta.X * delta.X + delta.Y * delta.Y));
        // A full circle needs no angle checks: the distance to the curve is distance minus radius,
        // squared. For example, radius 10 and a point 13 from the centre give 9.
        if (!isEllipse && isFullCircle) {
            distance -= radius.Width;
            distance *= distance;
            if (distance < hit.SegmentDistance) {
                hit.SegmentDistance = distance;
                hit.SegmentIndex = 0;
            }
            return;
        }
        // Direction of the point from the centre, in degrees, within (−180, 180].
        double angle = Math.Atan2((double)delta.Y, (double)delta.X) * 180d / Math.PI;
        // For a tilted ellipse, the tilt is subtracted from both the arc start and the point's
        // direction, so the checks below work in the ellipse's own axes. point is rebuilt at the
        // same distance along the untilted direction. A negative sweep after the subtraction gets
        // 360 added.
        if (isEllipse && start != 0f) {
            sweep -= start;
            if (sweep < 0f) {
                sweep += 360f;
            }
            angle -= start;
            double radians = angle * Math.PI / 180d;
            point = new PointF((float)(distance * Math.Cos(radians) + center.X), (float)(distance * Math.Sin(radians) + center.Y));
        }
        // Brings angle into [sweep, sweep + 360), so it can be compared with the arc end at sweep
        // + rotation. For example, sweep 30 and angle −10 give 350.
        while (angle >= sweep + 360f) {
            angle -= 360d;
        }
        while (angle < sweep) {
            angle += 360d;
        }
        if (!isFullCircle) {
            // First endpoint, at direction sweep. On an ellipse a direction is not the parameter
            // of the point lying in that direction, so it is converted with atan2(w·sin, h·cos).
            // For radii 2 and 1 at 45°, the parameter is atan2(2, 1) ≈ 63.4°, giving the point
            // (0.894, 0.894), which does lie at 45°.
            double startRadians = sweep * Math.PI / 180d;
            if (isEllipse) {
                startRadians = Math.Atan2(radius.Width * Math.Sin(startRadians), radius.Height * Math.Cos(startRadians));
            }
            PointF end = new PointF((float)(radius.Width * Math.Cos(startRadians) + center.X), (float)(radius.Height * Math.Sin(startRadians) + center.Y));
            float dx = end.X - point.X;
            float dy = end.Y - point.Y;
            float endDistance = dx * dx + dy * dy;
            // An endpoint counts both as a handle, with point index 0 here, and as part of the
            // curve for the segment distance.
            if (endDistance < hit.PointDistance) {
                hit.PointDistance = endDistance;
                hit.PointIndex = 0;
            }
            if (endDistance < hit.SegmentDistance) {
                hit.SegmentDistance = endDistance;
                hit.SegmentIndex = 0;
            }
            // A point that sits on this endpoint needs no further checks.
            if (FloatComparer.AlmostEqual((double)endDistance, 0d)) {
                return;
            }
            // Second endpoint, at sweep + rotation, with the same conversion and point index 1.
            double endRadians = (sweep + rotation) * Math.PI / 180d;
            if (isEllipse) {
                endRadians = Math.Atan2(radius.Width * Math.Sin(endRadians), radius.Height * Math.Cos(endRadians));
            }
            end = new PointF((float)(radius.Width * Math.Cos(endRadians) + center.X), (float)(radius.Height * Math.Sin(endRadians) + center.Y));
            dx = end.X - point.X;
            dy = end.Y - point.Y;
            endDistance = dx * dx + dy * dy;
            if (endDistance < hit.PointDistance) {
                hit.PointDistance = endDistance;
                hit.PointIndex = 1;
            }
            if (endDistance < hit.SegmentDistance) {
                hit.SegmentDistance = endDistance;
                hit.SegmentIndex = 0;
            }
            if (FloatComparer.AlmostEqual((double)endDistance, 0d)) {
                return;
            }
            // Past the arc end the direction falls in the arc's gap, so only the endpoint
            // distances recorded above apply.
            if (angle >= sweep + rotation) {
                return;
            }
        }
        // Radial distance to the curve along the point's direction. For a circle it is distance
        // minus the radius. For an ellipse it is distance minus the length of the ellipse point in
        // that direction, found with the same parameter conversion.
        if (!isEllipse) {
            distance -= radius.Width;
        } else {
            double radians = angle * Math.PI / 180d;
            radians = Math.Atan2(radius.Width * Math.Sin(radians), radius.Height * Math.Cos(radians));
            PointF onCurve = new PointF((float)(radius.Width * Math.Cos(radians)), (float)(radius.Height * Math.Sin(radians)));
            distance -= (float)Math.Sqrt((double)(onCurve.X * onCurve.X + onCurve.Y * onCurve.Y));
        }
        // Squared to match the other distances in HitInfo.
        distance *= distance;
        if (distance < hit.SegmentDistance) {
            hit.SegmentDistance = distance;
            hit.SegmentIndex = 0;
        }
    }
    /// <summary>
    /// Tells whether the arc meets a rectangle given by areaCenter and the half extents extentX and
    /// extentY. It first checks whether the arc's first point lies inside. It then checks whether
    /// the circle, after any ellipse is squeezed into one, crosses a rectangle edge at a direction
    /// inside the arc. The filter is range.Contains on the same range object, so later changes to
    /// StartRadians and EndRadians change what the filter accepts.
    /// </summary>
    public override bool Intersects(Graphics graphics, IRefreshable host, Vector2 corner1, Vector2 corner2, PointF origin, Vector2 extentY, Vector2 extentX, PointF areaCenter) {
        AngleFilter filter = null;
        AngleRange range = new AngleRange();
        if (!((ISelectable)this).IsVisible()) {
            return false;
        }
        if (mj_stroke == null) {
            return false;
        }
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        if (((ISelectable)this).IsEditing()) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        bool isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out range.IsFullCircle, out isEllipse);
        PointF arcStart = new PointF();
        PointF arcEnd = new PointF();
        // Endpoints relative to the centre are needed only for a partial ellipse; the tilted case
        // rebuilds the range from them later.
        if (isEllipse && !range.IsFullCircle) {
            Canvas.GetArcEndPoints(new PointF(0f, 0f), radius, start, sweep, rotation, out arcStart, out arcEnd);
        }
        // From here on, angles are measured from the ellipse tilt; a negative result gets 360
        // added.
        sweep -= start;
        if (sweep < 0f) {
            sweep += 360f;
        }
        range.StartRadians = sweep * Math.PI / 180d;
        float end = sweep + rotation;
        range.EndRadians = end * Math.PI / 180d;
        // For a partial ellipse the range holds parameters rather than directions. Once y is
        // scaled by Width/Height, the ellipse point with parameter t lies at direction t on the
        // resulting circle. Angles on the axes are left alone, since the conversion maps them to
        // the same angle. The start is wrapped into [0, 2π) and the end into [start, start + 2π),
        // and sweep and rotation are updated to match in degrees.
        if (isEllipse && !range.IsFullCircle) {
            double fullTurn = 2d * Math.PI;
            if (sweep != 0f && sweep != 90f && sweep != 180f && sweep != 270f) {
                range.StartRadians = Math.Atan2(radius.Width * Math.Sin(range.StartRadians), radius.Height * Math.Cos(range.StartRadians));
                while (range.StartRadians >= fullTurn) {
                    range.StartRadians -= fullTurn;
                }
                while (range.StartRadians < 0d) {
                    range.StartRadians += fullTurn;
                }
                sweep = (float)(range.StartRadians * 180d / Math.PI);
            }
            if (end != 90f && end != 180f && end != 270f && end != 360f && end != 450f && end != 540f && end != 630f) {
                range.EndRadians = Math.Atan2(radius.Width * Math.Sin(range.EndRadians), radius.Height * Math.Cos(range.EndRadians));
                while (range.EndRadians >= range.StartRadians + fullTurn) {
                    range.EndRadians -= fullTurn;
                }
                while (range.EndRadians < range.StartRadians) {
                    range.EndRadians += fullTurn;
                }
                end = (float)(range.EndRadians * 180d / Math.PI);
                rotation = end - sweep;
            }
        }
        // The area is rebuilt from its centre and doubled half extents, then shifted so the arc
        // centre is the origin for every later test.
        using (MatrixScope scope = new MatrixScope(host)) {
            ArcSearchState state = new ArcSearchState();
            state.Range = range;
            float width = Math.Abs(extentX.GetX()) * 2f;
            float height = Math.Abs(extentY.GetY()) * 2f;
            RectangleF area = new RectangleF(areaCenter.X - width / 2f, areaCenter.Y - height / 2f, width, height);
            area.Offset(-center.X, -center.Y);
            // The appended rotation by sweep, scaling by the radii and rotation by the tilt take
            // the unit point (1, 0) to the arc's first point relative to the centre. If that point
            // lies inside the area, the arc meets it.
            scope.GetMatrix().Rotate(sweep, MatrixOrder.Append);
            scope.GetMatrix().Scale(radius.Width, radius.Height, MatrixOrder.Append);
            if (start != 0f) {
                scope.GetMatrix().Rotate(start, MatrixOrder.Append);
            }
            PointF[] points = new PointF[] { new PointF(1f, 0f) };
            scope.GetMatrix().TransformPoints(points);
            if (area.Contains(points[0])) {
                return true;
            }
            if (filter == null) {
                filter = new AngleFilter(range.Contains);
            }
            state.Filter = filter;
            // Both tests call back into state, which reads the shared range through the filter.
            RangeTest crossesRow = new RangeTest(state.CrossesRow);
            RangeTest crossesColumn = new RangeTest(state.CrossesColumn);
            // Tilted ellipse. The area corners, plus the arc endpoints for a partial arc, are
            // turned back by the tilt and scaled in y by Width/Height, so the ellipse becomes a
            // circle of radius Width. The rectangle then becomes a parallelogram, so its edges are
            // tested under two further rotations.
            if (start != 0f) {
                scope.GetMatrix().Reset();
                scope.GetMatrix().Rotate(-start, MatrixOrder.Append);
                scope.GetMatrix().Scale(1f, radius.Width / radius.Height, MatrixOrder.Append);
                radius.Height = radius.Width;
                if (range.IsFullCircle) {
                    points = new PointF[] {
                        new PointF(area.Left, area.Top),
                        new PointF(area.Right, area.Top),
                        new PointF(area.Right, area.Bottom),
                        new PointF(area.Left, area.Bottom)
                    };
                } else {
                    points = new PointF[] {
                        new PointF(area.Left, area.Top),
                        new PointF(area.Right, area.Top),
                        new PointF(area.Right, area.Bottom),
                        new PointF(area.Left, area.Bottom),
                        arcStart,
                        arcEnd
                    };
                }
                scope.GetMatrix().TransformPoints(points);
                // Rotating by minus the angle of edge 0→1 makes that edge and its parallel edge
                // 2→3 horizontal, so each becomes a row test at a fixed y.
                double edgeAngle = Math.Atan2((double)(points[1].Y - points[0].Y), (double)(points[1].X - points[0].X)) * 180d / Math.PI;
                scope.GetMatrix().Reset();
                scope.GetMatrix().Rotate((float)(-edgeAngle), MatrixOrder.Append);
                scope.GetMatrix().TransformPoints(points);
                // The range must be measured in the same rotated frame as the points. It is
                // rebuilt from the turned endpoints, and the end is raised by 2π when it falls
                // below the start.
                if (!range.IsFullCircle) {
                    range.StartRadians = Math.Atan2((double)points[4].Y, (double)points[4].X);
                    range.EndRadians = Math.Atan2((double)points[5].Y, (double)points[5].X);
                    if (range.EndRadians < range.StartRadians) {
                        range.EndRadians += 2d * Math.PI;
                    }
                }
                double radiusSquared = radius.Width * radius.Width;
                double from, to;
                // A row test needs from ≤ to, so the two x values are ordered first.
                if (points[0].X < points[1].X) {
                    from = points[0].X;
                    to = points[1].X;
                } else {
                    from = points[1].X;
                    to = points[0].X;
                }
                if (crossesRow(points[0].Y, from, to, radiusSquared)) {
                    return true;
                }
                if (points[2].X < points[3].X) {
                    from = points[2].X;
                    to = points[3].X;
                } else {
                    from = points[3].X;
                    to = points[2].X;
                }
                if (crossesRow(points[2].Y, from, to, radiusSquared)) {
                    return true;
                }
                // A second rotation, measured on the already turned points, lays edges 1→2 and 3→0
                // flat, and the range is rebuilt again for that frame.
                edgeAngle = Math.Atan2((double)(points[2].Y - points[1].Y), (double)(points[2].X - points[1].X)) * 180d / Math.PI;
                scope.GetMatrix().Reset();
                scope.GetMatrix().Rotate((float)(-edgeAngle), MatrixOrder.Append);
                scope.GetMatrix().TransformPoints(points);
                if (!range.IsFullCircle) {
                    range.StartRadians = Math.Atan2((double)points[4].Y, (double)points[4].X);
                    range.EndRadians = Math.Atan2((double)points[5].Y, (double)points[5].X);
                    if (range.EndRadians < range.StartRadians) {
                        range.EndRadians += 2d * Math.PI;
                    }
                }
                if (points[1].X < points[2].X) {
                    from = points[1].X;
                    to = points[2].X;
                } else {
                    from = points[2].X;
                    to = points[1].X;
                }
                if (crossesRow(points[1].Y, from, to, radiusSquared)) {
                    return true;
                }
                if (points[3].X < points[0].X) {
                    from = points[3].X;
                    to = points[0].X;
                } else {
                    from = points[0].X;
                    to = points[3].X;
                }
                return crossesRow(points[3].Y, from, to, radiusSquared);
            }
            // Untilted ellipse. Scaling y by Width/Height turns it into a circle of radius Width.
            // The area's top-left corner is moved the same way and its height is scaled, while its
            // width stays the same.
            if (isEllipse) {
                height = area.Height * radius.Width / radius.Height;
                scope.GetMatrix().Reset();
                scope.GetMatrix().Scale(1f, radius.Width / radius.Height, MatrixOrder.Append);
                points = new PointF[] { area.Location };
                scope.GetMatrix().TransformPoints(points);
                area = new RectangleF(points[0].X, points[0].Y, area.Width, height);
                radius.Height = radius.Width;
            }
            // The four area edges are tested as two columns and two rows, stopping at the first
            // crossing.
            double circleRadiusSquared = radius.Width * radius.Width;
            bool hit = crossesColumn(area.Left, area.Top, area.Bottom, circleRadiusSquared);
            hit = hit || crossesColumn(area.Right, area.Top, area.Bottom, circleRadiusSquared);
            hit = hit || crossesRow(area.Top, area.Left, area.Right, circleRadiusSquared);
            hit = hit || crossesRow(area.Bottom, area.Left, area.Right, circleRadiusSquared);
            return hit;
        }
    }
    /// <summary>
    /// The arc counts as inside only when its whole bounding box from Canvas.GetArcBounds lies
    /// within area.
    /// </summary>
    public override bool IsInside(Graphics graphics, IRefreshable host, Rectangle screenRect, RectangleF area) {
        if (!((ISelectable)this).IsVisible()) {
            return false;
        }
        if (mj_stroke == null) {
            return false;
        }
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        if (((ISelectable)this).IsEditing()) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        RectangleF bounds;
        PointF arcStart, arcEnd;
        Canvas.GetArcBounds(center, radius, start, sweep, rotation, out bounds, out arcStart, out arcEnd);
        return area.Contains(bounds);
    }
    /// <summary>
    /// Snaps point to the arc start, checked first, or to the arc end when either is within
    /// tolerance. These distances are plain, not squared as in HitTest. No snap happens while the
    /// shape is being created, or when the start from GetArcEndPoints has a NaN X.
    /// </summary>
    public override bool TrySnap(Graphics graphics, IRefreshable host, ref PointF point, float tolerance) {
        if (mj_stroke == null) {
            return false;
        }
        if (base.GetEditMode() == Bounds2.Creating) {
            return false;
        }
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        if (((ISelectable)this).IsEditing()) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        PointF arcStart, arcEnd;
        Canvas.GetArcEndPoints(center, radius, start, sweep, rotation, out arcStart, out arcEnd);
        if (float.IsNaN(arcStart.X)) {
            return false;
        }
        if (Math.Sqrt(Math.Pow((double)(arcStart.X - point.X), 2d) + Math.Pow((double)(arcStart.Y - point.Y), 2d)) <= tolerance) {
            point = arcStart;
            return true;
        }
        if (Math.Sqrt(Math.Pow((double)(arcEnd.X - point.X), 2d) + Math.Pow((double)(arcEnd.Y - point.Y), 2d)) <= tolerance) {
            point = arcEnd;
            return true;
        }
        return false;
    }
#region Reader
    public override bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> map) {
        return false;
    }
    public override bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> map) {
        return false;
    }
    public override bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float scale, int version) {
        return false;
    }
    public override bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF offset, float scale) {
        return false;
    }
    public override bool Import(DataModel model, Graphics graphics, StyleConfig style, PointF point, float tolerance) {
        return false;
    }
#endregion Reader
    public override bool Validate(StyleConfig style) {
        return true;
    }
    public override void Bind(IRefreshable host) {
    }
    /// <summary>
    /// Reports the arc's bounding box as two corners. When rotation is outside [0, 360) or sweep is
    /// negative, both are reset to 0 before normalizing.
    /// </summary>
    public override void Drag(Graphics graphics, IRefreshable host, ref PointF topLeft, ref PointF bottomRight) {
        PointF center;
        SizeF radius;
        float start, sweep, rotation;
        if (((ISelectable)this).IsEditing()) {
            center = PendingCenter();
            radius = PendingRadius();
            start = PendingStartAngle();
            sweep = PendingSweepAngle();
            rotation = PendingRotation();
        } else {
            center = Center();
            radius = Radius();
            start = StartAngle();
            sweep = SweepAngle();
            rotation = Rotation();
        }
        if (rotation < 0f || rotation >= 360f || sweep < 0f) {
            rotation = 0f;
            sweep = 0f;
        }
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        RectangleF bounds;
        Canvas.GetArcBounds(center, radius, start, sweep, rotation, out bounds);
        // bottomRight is the far corner, at X + Width and Y + Height.
        topLeft = bounds.Location;
        bottomRight = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
    }
#region Compare
    public override IShape Clone() {
        return null;
    }
    public override bool CopyTo(IShape shape) {
        return false;
    }
#endregion Compare
    public override void GetSize(ref int first, ref int second) {
    }
    /// <summary>
    /// Builds the editing copy that previews the shape under a move or scale. It always restarts
    /// from the committed geometry, so repeated calls do not pile up changes. In Move mode scale is
    /// forced to 1. With no matrix only the centre and radii change; with one, the whole geometry
    /// goes through the matrix and the tilt and start are read back from the transformed points.
    /// </summary>
    public override void Render(Graphics graphics, IRefreshable host, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float scale, PointF offset) {
        // Without committed geometry there is nothing to preview, so any editing copy is dropped.
        if (mj_arc == null) {
            mj_pending_arc = null;
            return;
        }
        if (mode == EditorHost.MoveMode.Move) {
            scale = 1f;
        }
        mj_pending_arc = new ArcGeometry(mj_arc);
        PointF center = PendingCenter();
        SizeF radius = PendingRadius();
        if (matrix == null) {
            PointF[] centers = new PointF[] { center };
            ISelectable.TransformPoints(centers, origin, matrix, scale, offset);
            mj_pending_arc.Center = centers[0];
            // Equal radii are scaled as one value and stay equal; otherwise both are passed to the
            // point transform together as an array.
            if (FloatComparer.AlmostEqual(radius.Width, radius.Height)) {
                float size = ISelectable.ScaleAbout(radius.Width, origin, scale, offset);
                PendingRadius(new SizeF(size, size));
                return;
            }
            float[] sizes = new float[] { radius.Width, radius.Height };
            ISelectable.TransformPoints(sizes, origin, matrix, scale, offset);
            PendingRadius(new SizeF(sizes[0], sizes[1]));
            return;
        }
        float start = PendingStartAngle();
        float sweep = PendingSweepAngle();
        float rotation = PendingRotation();
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        PointF arcStart, arcEnd;
        // End points of the untilted arc relative to (0, 0); the matrix below adds the tilt.
        Canvas.GetArcEndPoints(new PointF(0f, 0f), radius, sweep, rotation, out arcStart, out arcEnd);
        // A flipping matrix reverses the arc's direction, so the transformed end becomes the new
        // start.
        if (matrix.IsFlipped()) {
            arcStart = arcEnd;
        }
        using (MatrixScope scope = new MatrixScope(host)) {
            // The order of steps matters: tilt, move to the centre, make the result relative to
            // origin, apply matrix, then scale and offset. The transformed points are the centre,
            // the ends of both radii laid along x, and the arc start.
            scope.GetMatrix().Rotate(start, MatrixOrder.Append);
            scope.GetMatrix().Translate(center.X, center.Y, MatrixOrder.Append);
            scope.GetMatrix().Translate(-origin.X, -origin.Y, MatrixOrder.Append);
            matrix.Multiply(scope.GetMatrix(), MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(offset.X, offset.Y, MatrixOrder.Append);
            PointF[] points = new PointF[] {
                new PointF(0f, 0f),
                new PointF(radius.Width, 0f),
                new PointF(radius.Height, 0f),
                arcStart
            };
            scope.GetMatrix().TransformPoints(points);
            PendingCenter(points[0]);
            // Radius vectors are made relative to the new centre, and their length gives the new
            // radius. For example, if matrix adds nothing, centre (5, 0), radius 10, origin (0,
            // 0), scale 2 and no offset give centre (10, 0), radius end (30, 0) and a new radius
            // of 20.
            points[1].X -= points[0].X;
            points[1].Y -= points[0].Y;
            if (!isEllipse) {
                radius.Width = (float)Math.Sqrt((double)(points[1].X * points[1].X + points[1].Y * points[1].Y));
                PendingRadius(new SizeF(radius.Width, radius.Width));
                if (!isFullCircle) {
                    points[3].X -= points[0].X;
                    points[3].Y -= points[0].Y;
                    // The new start is the direction of the transformed arc start from the new
                    // centre, wrapped into [0, 360). The extent in rotation is left as copied.
                    sweep = (float)(Math.Atan2((double)points[3].Y, (double)points[3].X) * 180d / Math.PI);
                    while (sweep < 0f) {
                        sweep += 360f;
                    }
                    while (sweep >= 360f) {
                        sweep -= 360f;
                    }
                    PendingSweepAngle(sweep);
                }
            } else {
                radius.Width = (float)Math.Sqrt((double)(points[1].X * points[1].X + points[1].Y * points[1].Y));
                points[2].X -= points[0].X;
                points[2].Y -= points[0].Y;
                radius.Height = (float)Math.Sqrt((double)(points[2].X * points[2].X + points[2].Y * points[2].Y));
                PendingRadius(radius);
                // For an ellipse the new tilt is the direction of the transformed Width radius,
                // wrapped into [0, 360).
                float angle = (float)(Math.Atan2((double)points[1].Y, (double)points[1].X) * 180d / Math.PI);
                if (angle < 0f) {
                    angle += 360f;
                }
                PendingStartAngle(angle);
                if (!isFullCircle) {
                    points[3].X -= points[0].X;
                    points[3].Y -= points[0].Y;
                    sweep = (float)(Math.Atan2((double)points[3].Y, (double)points[3].X) * 180d / Math.PI);
                    while (sweep < 0f) {
                        sweep += 360f;
                    }
                    while (sweep >= 360f) {
                        sweep -= 360f;
                    }
                    PendingSweepAngle(sweep);
                }
            }
        }
    }
    /// <summary>
    /// Copies the editing values field by field into the existing committed object, or makes a new
    /// one from them when none exists. Without an editing copy there is nothing to commit.
    /// </summary>
    protected override void CommitEdit() {
        if (mj_pending_arc == null) {
            return;
        }
        if (mj_arc == null) {
            mj_arc = new ArcGeometry(mj_pending_arc);
            return;
        }
        mj_arc.Center = mj_pending_arc.Center;
        mj_arc.Radius = mj_pending_arc.Radius;
        mj_arc.StartAngle = mj_pending_arc.StartAngle;
        mj_arc.SweepAngle = mj_pending_arc.SweepAngle;
        mj_arc.Rotation = mj_pending_arc.Rotation;
    }
    /// <summary>
    /// Handle points come from the committed geometry, not the editing copy. Index 0 is the arc
    /// start, index 1 its end, and any other index gives a NaN point.
    /// </summary>
    public PointF GetHandlePoint(int index) {
        PointF center = Center();
        SizeF radius = Radius();
        float start = StartAngle();
        float sweep = SweepAngle();
        float rotation = Rotation();
        bool isFullCircle, isEllipse;
        Canvas.NormalizeArc(radius, ref start, ref sweep, ref rotation, out isFullCircle, out isEllipse);
        PointF arcStart, arcEnd;
        Canvas.GetArcEndPoints(center, radius, sweep, rotation, out arcStart, out arcEnd);
        if (index == 0) {
            return arcStart;
        }
        if (index == 1) {
            return arcEnd;
        }
        return new PointF(float.NaN, float.NaN);
    }
    public bool HasHandle(int index) {
        return false;
    }

    /// <summary>
    /// Value holder for one arc, with a default radius of 1 by 1 and zero angles. Its fields are
    /// PointF, SizeF and float, all value types, so the copy constructor yields an independent
    /// copy.
    /// </summary>
    private sealed class ArcGeometry {
        public PointF Center;
        public SizeF Radius;
        public float StartAngle;
        public float SweepAngle;
        public float Rotation;
        public ArcGeometry() {
            Center = new PointF();
            Radius = new SizeF(1f, 1f);
            StartAngle = 0f;
            SweepAngle = 0f;
            Rotation = 0f;
        }
        public ArcGeometry(PointF center, SizeF radius, float startAngle, float sweepAngle, float rotation) {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            SweepAngle = sweepAngle;
            Rotation = rotation;
        }
        public ArcGeometry(ArcGeometry other) {
            Center = other.Center;
            Radius = other.Radius;
            StartAngle = other.StartAngle;
            SweepAngle = other.SweepAngle;
            Rotation = other.Rotation;
        }
    }
    private sealed partial class AngleRange {
        /// <summary>
        /// When set, every direction is inside and the two angles are ignored.
        /// </summary>
        public bool IsFullCircle;
        /// <summary>
        /// Start and end in radians, in the frame of the points being tested. Contains only passes
        /// directions up to EndRadians, so an end below the start accepts none.
        /// </summary>
        public double StartRadians;
        public double EndRadians;
        /// <summary>
        /// Whether the direction of (x, y) from the centre lies within the arc.
        /// </summary>
        public bool Contains(double x, double y) {
            if (IsFullCircle) {
                return true;
            }
            // The direction is wrapped into [StartRadians, StartRadians + 2π) and then compared
            // with the end. For example, start 5.5, end 7.0 and atan2 giving 0.3: 0.3 + 2π ≈ 6.58,
            // which is inside.
            double angle = Math.Atan2(y, x);
            while (angle < StartRadians) {
                angle += 2d * Math.PI;
            }
            while (angle >= StartRadians + 2d * Math.PI) {
                angle -= 2d * Math.PI;
            }
            return angle <= EndRadians;
        }
    }
    private sealed partial class ArcSearchState {
        public AngleRange Range;
        public AngleFilter Filter;
        /// <summary>
        /// Whether the circle x² + y² = radiusSquared meets the row y = level between from and to
        /// at a point the filter accepts.
        /// </summary>
        public bool CrossesRow(double level, double from, double to, double radiusSquared) {
            // Example: radiusSquared 25 and level 3 give x = ±4. With from −5 and to 2, only (−4,
            // 3) is in the span and goes to the filter. A row farther from the centre than the
            // radius meets nothing.
            double square = radiusSquared - level * level;
            if (square < 0d) {
                return false;
            }
            double x = Math.Sqrt(square);
            return (from <= x && x <= to && Filter(x, level)) || (from <= -x && -x <= to && Filter(-x, level));
        }
        /// <summary>
        /// The same for the column x = level between from and to.
        /// </summary>
        public bool CrossesColumn(double level, double from, double to, double radiusSquared) {
            // Mirrors CrossesRow with x and y swapped; the filter still receives (x, y) in that
            // order.
            double square = radiusSquared - level * level;
            if (square < 0d) {
                return false;
            }
            double y = Math.Sqrt(square);
            return (from <= y && y <= to && Filter(level, y)) || (from <= -y && -y <= to && Filter(level, -y));
        }
    }
    /// <summary>
    /// Signature of AngleRange.Contains, used as the direction filter in ArcSearchState.
    /// </summary>
    private delegate bool AngleFilter(double x, double y);
    /// <summary>
    /// Signature shared by CrossesRow and CrossesColumn, so Intersects can hold either one as a
    /// delegate.
    /// </summary>
    private delegate bool RangeTest(double level, double from, double to, double radiusSquared);
}
