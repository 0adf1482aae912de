/*
 * Wraps a PathShape geometry as a polyline annotation label. Selection, locking, editing,
 * rendering, hit testing and snapping are forwarded to that geometry and to the AnnotationLabel
 * base. Most accessors and setters create an empty PathShape when _geometry is null. Read-only
 * queries such as IsActive, IsLooped or GetPointLocation return a neutral value instead. The label
 * is anchored at the midpoint of the first segment, trimmed by any corner arcs. Persistence uses
 * XML, a binary stream and an export into a DataModel as line and arc elements, each storing
 * per-vertex corner radii alongside the points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed partial class PolylineShape : AnnotationLabel, IHitTarget
{
    /// <summary>
    /// Holds the points, closed flag, corner radii and edit path. It is null until a constructor,
    /// LoadXml, ReadBinary or a lazy accessor fills it, and ReleaseResources sets it back to null.
    /// </summary>
    private PathShape _geometry;
    /// <summary>
    /// Value returned by GetOpacity; when set, GetLength divides by it instead of by the owner's
    /// aspect ratio.
    /// </summary>
    private float? _aspectRate = null;

    /// <summary>
    /// An empty label for Clone to copy into.
    /// </summary>
    internal PolylineShape()
    {
    }

    /// <summary>
    /// Builds the path from an explicit point list and closed flag. The pen starts as Color.Empty
    /// and is replaced from CreatePen on each Attach.
    /// </summary>
    public PolylineShape(StyleConfig config, ViewSettings.PathSelection selection, int level, ICollection<PointF> points, bool closed)
        : base(config, selection, config.layout.BorderColor, level)
    {
        _geometry = new PathShape(new PenSpec(Color.Empty), points, closed);
    }

    /// <summary>
    /// Variant taking a PointCollection; no closed flag is passed to the PathShape here.
    /// </summary>
    public PolylineShape(StyleConfig config, ViewSettings.PathSelection selection, int level, PointCollection points)
        : base(config, selection, config.layout.BorderColor, level)
    {
        _geometry = new PathShape(new PenSpec(Color.Empty), points);
    }

    public override bool IsActive()
    {
        // Without geometry there is nothing to select, so the label reports inactive.
        if (_geometry == null) return false;
        return ((ISelectable)_geometry).IsActive();
    }

    #region 形状
    public override void SetLocked(bool value)
    {
        if (_geometry == null)
        {
            // Creates an empty PathShape on demand so the lock flag has somewhere to be stored
            // before any points exist.
            _geometry = new PathShape(true);
        }
        _geometry.SetLocked(value);
    }

    public override bool IsLocked()
    {
        if (_geometry == null) return false;
        return ((ISelectable)_geometry).IsLocked();
    }

    public override void SetVisible(bool value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        ((ISelectable)_geometry).SetVisible(value);
    }

    public override string ToString()
    {
        // Exactly two points select the second format string; no geometry, or any other point
        // count, selects the first. The base text fills the format's placeholder in both cases.
        if (_geometry == null || _geometry.GetBasePath().Count != 2)
            return string.Format(StringResourceLoader.LookupString(-622449696), base.ToString());
        string value = StringResourceLoader.LookupString(-622449737);
        return string.Format(value, base.ToString());
    }

    public override string GetDescription(StyleConfig config)
    {
        // Same two-point rule as ToString, but built on the base description for the given config.
        if (_geometry == null || _geometry.GetBasePath().Count != 2)
            return string.Format(StringResourceLoader.LookupString(-622449696), base.GetDescription(config));
        string value = StringResourceLoader.LookupString(-622449737);
        return string.Format(value, base.GetDescription(config));
    }

    public PointCollection GetPoints()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        // The base path is the one GetBasePoint, SaveXml, WriteBinary and Import read when not
        // editing.
        return _geometry.GetBasePath();
    }

    public PointCollection.PointIndexer GetPointCollection()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetBasePathCursor();
    }

    public PointCollection.SegmentData GetPointAt(int index)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetBasePathNode(index);
    }

    /// <summary>
    /// These Selected accessors read the edit path, which GetBasePoint uses instead of the base
    /// path while the geometry is editing.
    /// </summary>
    public PointCollection GetSelectedPoints()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetEditPath();
    }

    public PointCollection.PointIndexer GetSelectedPointCollection()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetEditPathCursor();
    }

    public PointCollection.SegmentData GetSelectedPointAt(int index)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetEditPathNode(index);
    }

    public bool IsLooped()
    {
        if (_geometry == null) return false;
        return _geometry.IsBasePathClosed();
    }

    public void SetLooped(bool value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetBasePathClosed(value);
    }

    /// <summary>
    /// Reads the closed flag of the edit path, not the base path that IsLooped reads.
    /// </summary>
    public bool IsSmoothed()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.IsEditPathClosed();
    }

    public void SetHidden(bool value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetEditPathClosed(value);
    }

    public PointCollection.Endpoint GetLineStyle()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetEditPathArrow();
    }

    public void SetLineStyle(PointCollection.Endpoint value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetEditPathArrow(value);
    }
    #endregion

    #region コマンドによる修正
    /// <summary>
    /// The geometry is switched before the base handler runs, so the base sees the path already in
    /// the new editing state.
    /// </summary>
    protected override void OnEditingChanged(bool value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetEditing(value);
        base.OnEditingChanged(value);
    }

    public override Bounds2 GetEditMode()
    {
        return base.GetEditMode();
    }

    /// <summary>
    /// The base records the mode first, then the same value goes to the geometry so both hold it.
    /// </summary>
    public override void SetMode(Bounds2 value)
    {
        base.SetMode(value);
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetMode(value);
    }

    public PointF GetPointLocation(int index)
    {
        // NaN coordinates mean no location when there is no geometry, matching GetBasePoint's
        // empty result.
        if (_geometry == null) return new PointF(float.NaN, float.NaN);
        return _geometry.GetPointLocation(index);
    }

    public bool HasCorner(int index)
    {
        if (_geometry == null) return false;
        return _geometry.HasCorner(index);
    }

    /// <summary>
    /// -1 means no focused vertex when there is no geometry; assignments are ignored until geometry
    /// exists.
    /// </summary>
    public int VertexFocusIndex
    {
        get
        {
            if (_geometry == null) return -1;
            return _geometry.GetSelectedIndex();
        }
        set
        {
            if (_geometry == null) return;
            _geometry.SetSelectedIndex(value);
        }
    }

    /// <summary>
    /// Same null handling as VertexFocusIndex: -1 on read, ignored on write.
    /// </summary>
    public int Priority
    {
        get
        {
            if (_geometry == null) return -1;
            return _geometry.Priority;
        }
        set
        {
            if (_geometry == null) return;
            _geometry.Priority = value;
        }
    }

    /// <summary>
    /// Base resources go first; the geometry is then released and dropped. Afterwards, read queries
    /// return their empty values and mutators create a fresh empty path.
    /// </summary>
    protected override void ReleaseResources()
    {
        base.ReleaseResources();
        if (_geometry != null)
        {
            ((ISelectable)_geometry).Release();
            _geometry = null;
        }
    }

    public override ShapeKind GetKind()
    {
        return ShapeKind.Polyline;
    }

    protected override bool IsTotalLabel()
    {
        return false;
    }

    /// <summary>
    /// Anchors the label at the midpoint of the first segment. While editing, the edit path is used
    /// so the label follows the live points.
    /// </summary>
    protected override PointF GetBasePoint()
    {
        if (_geometry == null) return new PointF(float.NaN, float.NaN);
        PointCollection points;
        if (((ISelectable)_geometry).IsEditing())
        {
            points = _geometry.GetEditPath();
        }
        else
        {
            points = _geometry.GetBasePath();
        }
        // An empty path gives NaN, and a single point is its own anchor.
        if (points == null || points.Count <= 0) return new PointF(float.NaN, float.NaN);
        if (points.Count == 1) return points[0];
        PointF start = points[0];
        // A corner arc trims the straight segment: it starts at the arc end of vertex 0 and ends
        // at the arc start of vertex 1. For example, points (0,0) and (10,0) without arcs give
        // (5,0).
        PointCollection.SegmentData segment = points.FindSegment(0);
        if (segment != null) start = segment.GetEnd();
        PointF end = points[1];
        segment = points.FindSegment(1);
        if (segment != null) end = segment.GetStart();
        return new PointF(start.X + (end.X - start.X) * 0.5f, start.Y + (end.Y - start.Y) * 0.5f);
    }

    protected override decimal GetUnitFactor()
    {
        // Returns 0 without geometry; otherwise the raw geometry length, unscaled and unrounded,
        // unlike GetLength.
        if (_geometry == null) return 0m;
        return _geometry.GetLength();
    }

    public override float? GetOpacity()
    {
        return _aspectRate;
    }

    public override void SetOpacity(float? value)
    {
        _aspectRate = value;
    }

    public HandleMode GetStyleOrDefault()
    {
        if (_geometry == null) return HandleMode.Default;
        return _geometry.GetDefaultStyle();
    }

    public void SetStyle(HandleMode value)
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        _geometry.SetDefaultStyle(value);
    }

    public Dictionary<int, HandleMode> GetStyles()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetVertexStyles();
    }

    public Dictionary<int, HandleMode> GetStyleTable()
    {
        if (_geometry == null)
        {
            _geometry = new PathShape(true);
        }
        return _geometry.GetEdgeStyles();
    }
    #endregion

    #region 描画
    /// <summary>
    /// Hidden or locked labels, or ones without geometry, are not attached. The pen is rebuilt from
    /// the target style and draw mode on every attach, replacing the Color.Empty placeholder,
    /// before the geometry and base attach.
    /// </summary>
    public override void Attach(Canvas canvas, IRefreshable target, DrawMode2 mode, Vector2 offset)
    {
        if (!((ISelectable)this).IsVisible()) return;
        if (((ISelectable)this).IsLocked()) return;
        if (_geometry == null) return;
        _geometry.GetStroke().CopyFrom(CreatePen(target.Style, mode));
        _geometry.Attach(canvas, target, mode, offset);
        base.Attach(canvas, target, mode, offset);
    }

    public override void Render(Graphics g, IRefreshable target, PointF origin, TransformMatrix matrix, EditorHost.MoveMode moveMode, float scale, PointF pivot)
    {
        // The base is rendered first, then the path with its shadow; the final false is passed
        // through unchanged.
        base.Render(g, target, origin, matrix, moveMode, scale, pivot);
        if (_geometry != null)
        {
            _geometry.RenderWithShadow(g, target, origin, matrix, moveMode, scale, pivot, false);
        }
    }

    /// <summary>
    /// The base commit runs before the geometry commit.
    /// </summary>
    protected override void CommitEdit()
    {
        base.CommitEdit();
        if (_geometry != null)
        {
            ((ISelectable)_geometry).Commit();
        }
    }
    #endregion

    #region 汎用コマンド
    public void MeasureHit(Graphics g, IRefreshable target, Point pixel, PointF point, ref HitInfo hit)
    {
        // Hidden, locked or geometry-less labels leave hit untouched.
        if (!((ISelectable)this).IsVisible()) return;
        if (((ISelectable)this).IsLocked()) return;
        if (_geometry == null) return;
        // This fills hit.LabelDistance first. An exact zero means the hit is already exact, so the
        // geometry is not asked to refine it.
        GetDistanceTo(g, target, pixel, point, out hit.LabelDistance);
        if (FloatComparer.AlmostEqual(hit.LabelDistance, 0f)) return;
        _geometry.MeasureHit(g, target, pixel, point, ref hit);
    }

    public override bool HitTest(Graphics g, IRefreshable target, Point pixel, PointF point, float tolerance)
    {
        if (!((ISelectable)this).IsVisible()) return false;
        if (((ISelectable)this).IsLocked()) return false;
        if (_geometry == null) return false;
        // A hit on the path is enough; otherwise the base's own hit test decides.
        if (_geometry.HitTest(g, target, pixel, point, tolerance)) return true;
        return base.HitTest(g, target, pixel, point, tolerance);
    }

    public override bool Intersects(Graphics g, IRefreshable target, Vector2 start1, Vector2 end1, PointF point1, Vector2 start2, Vector2 end2, PointF point2)
    {
        if (!((ISelectable)this).IsVisible()) return false;
        if (((ISelectable)this).IsLocked()) return false;
        if (_geometry == null) return false;
        if (_geometry.Intersects(g, target, start1, end1, point1, start2, end2, point2)) return true;
        return base.Intersects(g, target, start1, end1, point1, start2, end2, point2);
    }

    /// <summary>
    /// Unlike the hit tests, containment needs both: the path must be inside the area and the base
    /// must be too.
    /// </summary>
    public override bool IsInside(Graphics g, IRefreshable target, Rectangle pixelArea, RectangleF area)
    {
        if (!((ISelectable)this).IsVisible()) return false;
        if (((ISelectable)this).IsLocked()) return false;
        if (_geometry == null) return false;
        if (!_geometry.IsInside(g, target, pixelArea, area)) return false;
        return base.IsInside(g, target, pixelArea, area);
    }

    /// <summary>
    /// Snapping uses only the path; the base is not consulted. point changes only through the
    /// geometry's ref parameter.
    /// </summary>
    public override bool TrySnap(Graphics g, IRefreshable target, ref PointF point, float tolerance)
    {
        if (!((ISelectable)this).IsVisible()) return false;
        if (((ISelectable)this).IsLocked()) return false;
        if (_geometry == null) return false;
        return _geometry.TrySnap(g, target, ref point, tolerance);
    }

    /// <summary>
    /// Both the base and the geometry may widen the min/max bounds passed by ref; the base runs
    /// first.
    /// </summary>
    public override void Drag(Graphics g, IRefreshable target, ref PointF min, ref PointF max)
    {
        base.Drag(g, target, ref min, ref max);
        if (_geometry != null)
        {
            _geometry.Drag(g, target, ref min, ref max);
        }
    }

    /// <summary>
    /// Converts the raw geometry length by dividing by scale times 1000 and rounding to three
    /// decimals, with halves rounded away from zero. Scale is GetOpacity if set, else the owner's
    /// aspect ratio, else 1. For example, a raw length of 2500 gives 2.5 at scale 1 and 1.25 at
    /// scale 2.
    /// </summary>
    public decimal GetLength()
    {
        if (_geometry == null) return 0m;
        float scale = 1f;
        float? scaleOverride = GetOpacity();
        if (scaleOverride.HasValue)
        {
            scale = GetOpacity().Value;
        }
        else if (((ISelectable)this).GetOwner() != null)
        {
            scale = ((ISelectable)this).GetOwner().GetAspectRatio();
        }
        return decimal.Round(_geometry.GetLength() / ((decimal)scale * 1000m), 3, MidpointRounding.AwayFromZero);
    }
    #endregion

    #region アーカイブ
    /// <summary>
    /// Returns null for a label without geometry or when CopyTo fails.
    /// </summary>
    public override IShape Clone()
    {
        if (_geometry == null) return null;
        PolylineShape copy = new PolylineShape();
        if (CopyTo(copy)) return copy;
        return null;
    }

    /// <summary>
    /// The target's previous geometry is released first, so it never keeps its old points. A source
    /// without geometry leaves the target with none and still succeeds. Only the base path points
    /// are handed to the new PathShape.
    /// </summary>
    public override bool CopyTo(IShape target)
    {
        if (!base.CopyTo(target)) return false;
        PolylineShape t = target as PolylineShape;
        if (t == null) return false;

        if (t._geometry != null)
        {
            ((ISelectable)t._geometry).Release();
            t._geometry = null;
        }
        if (_geometry == null) return true;
        t._geometry = new PathShape(new PenSpec(Color.Empty), _geometry.GetBasePath());
        return true;
    }

    public override bool LoadXml(XmlNode node, StyleConfig config, Dictionary<int, string> versionTable)
    {
        // Reads the closed attribute, then one child element per vertex carrying a 1-based index,
        // a point and an optional radius. Indices place each point, so child order does not
        // matter; SaveXml writes them last to first.
        bool closed = XmlAttributeParser.GetBool(node.Attributes[StringResourceLoader.LookupString(-622459529)]);
        List<PointF> points = new List<PointF>();
        List<float> radii = new List<float>();
        foreach (XmlNode child in node)
        {
            if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457330), true) != 0) continue;
            int index = XmlAttributeParser.GetInt(child.Attributes[StringResourceLoader.LookupString(-622457337)]);
            // Indices outside 1 to the number of child nodes are skipped, which bounds how far the
            // lists can grow.
            if (index <= 0 || index > node.ChildNodes.Count) continue;
            if (points.Capacity < index) points.Capacity = index;
            // Gaps are padded with NaN points and zero radii so any index can be assigned
            // directly. For example, indices 3 then 1 give [p1, NaN, p3] until index 2 arrives.
            while (index > points.Count)
            {
                points.Add(new PointF(float.NaN, float.NaN));
            }
            while (index > radii.Count)
            {
                radii.Add(0f);
            }
            points[index - 1] = XmlAttributeParser.GetPointF(child.Attributes[StringResourceLoader.LookupString(-622453871)]);
            radii[index - 1] = (float)XmlAttributeParser.GetDecimal(child.Attributes[StringResourceLoader.LookupString(-622449671)]);
        }
        // Indices never supplied stay NaN and are removed together with their radius, keeping both
        // lists aligned. Walking backwards keeps the remaining indices valid during removal.
        for (int i = points.Count - 1; i >= 0; i--)
        {
            if (float.IsNaN(points[i].X))
            {
                points.RemoveAt(i);
                radii.RemoveAt(i);
            }
        }
        _geometry = new PathShape(new PenSpec(Color.Empty), points, closed);
        // Radii are applied once the path exists, by position in the compacted list. Zero means a
        // sharp corner and is skipped.
        for (int i = 0; i < radii.Count; i++)
        {
            if (radii[i] != 0f)
            {
                _geometry.GetBasePathCursor().SetCornerRadius(i, radii[i]);
            }
        }
        // The base attributes are loaded after the geometry, and their result is the return value.
        return base.LoadXml(node, config, versionTable);
    }

    public override bool SaveXml(XmlNode node, StyleConfig config, Dictionary<int, string> versionTable)
    {
        if (_geometry == null) return false;
        XmlDocument document = node.OwnerDocument;
        XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622459529), _geometry.IsBasePathClosed());
        IList<PointF> points = _geometry.GetBasePath();
        // Vertices are written last to first, each tagged with i+1, so LoadXml restores order from
        // the index rather than element order. A radius is written only when positive.
        for (int i = points.Count - 1; i >= 0; i--)
        {
            XmlElement element = document.CreateElement(StringResourceLoader.LookupString(-622457330));
            XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457337), i + 1);
            XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453871), points[i]);
            PointCollection.SegmentData segment = _geometry.GetBasePathNode(i);
            if (segment != null && segment.GetRadius() > 0f)
            {
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622449671), (decimal)segment.GetRadius());
            }
            node.AppendChild(element);
        }
        return base.SaveXml(node, config, versionTable);
    }

    public override bool ReadBinary(Stream stream, StyleConfig config, ExportFormat format, float scale, int version)
    {
        // Stream layout after the base record: closed flag, point count, then a PointF and a
        // decimal radius per point. Unless RawCoordinates is set, points are multiplied by scale;
        // radii are always scaled.
        if (!base.ReadBinary(stream, config, format, scale, version)) return false;
        bool closed;
        bool ok = ItemSequence.Read(stream, out closed);
        int count = 0;
        ok = ok && ItemSequence.Read(stream, out count);
        List<PointF> points = new List<PointF>();
        List<float> radii = new List<float>();
        PointF point = default(PointF);
        decimal radius = 0m;
        for (int i = 0; i < count; i++)
        {
            // After the first failed read the loop stops, but the points read so far still build
            // the geometry and false is returned.
            if (!ok) break;
            ok = ok && ItemSequence.Read(stream, out point);
            if ((format & ExportFormat.RawCoordinates) == 0)
            {
                point.X *= scale;
                point.Y *= scale;
            }
            points.Add(point);
            ok = ok && ItemSequence.Read(stream, out radius);
            radii.Add((float)radius * scale);
        }
        _geometry = new PathShape(new PenSpec(Color.Empty), points, closed);
        for (int i = 0; i < radii.Count; i++)
        {
            if (radii[i] != 0f)
            {
                _geometry.GetBasePathCursor().SetCornerRadius(i, radii[i]);
            }
        }
        return ok;
    }

    /// <summary>
    /// Per point, unless RawCoordinates is set, the origin is subtracted and the result divided by
    /// scale; the radius is always divided by scale and written as 0 when there is none. For
    /// example, point (110,20) with origin (10,0) and scale 2 is written as (50,10).
    /// </summary>
    public override bool WriteBinary(Stream stream, StyleConfig config, ExportFormat format, PointF origin, float scale)
    {
        if (_geometry == null) return false;
        if (!base.WriteBinary(stream, config, format, origin, scale)) return false;
        ItemSequence.Write(stream, _geometry.IsBasePathClosed());
        IList<PointF> points = _geometry.GetBasePath();
        ItemSequence.Write(stream, points.Count);
        for (int i = 0; i < points.Count; i++)
        {
            PointF point = points[i];
            if ((format & ExportFormat.RawCoordinates) == 0)
            {
                point.X -= origin.X;
                point.Y -= origin.Y;
                point.X /= scale;
                point.Y /= scale;
            }
            ItemSequence.Write(stream, point);
            PointCollection.SegmentData segment = _geometry.GetBasePathNode(i);
            float radius = 0f;
            if (segment != null && segment.GetRadius() > 0f)
            {
                radius = segment.GetRadius() / scale;
            }
            ItemSequence.Write(stream, (decimal)radius);
        }
        return true;
    }

    /// <summary>
    /// Exports the path into model.objectStore as LineSegment pieces between vertices, plus an
    /// EllipseArcElement for each vertex with a positive corner radius. All coordinates are shifted
    /// by origin and divided by scale. Width and flags come from the resolved item and level
    /// styles.
    /// </summary>
    public override bool Import(DataModel model, Graphics g, StyleConfig config, PointF origin, float scale)
    {
        if (_geometry == null) return false;
        StyleConfig.CellStyle2 cellStyle = ResolveItemStyle(config);
        StyleConfig.PenStyle penStyle = ResolveLevelStyle(config);
        IList<PointF> points = _geometry.GetBasePath();
        // An empty path exports nothing but still counts as success.
        if (points.Count == 0) return true;
        PointF start = points[0];
        // With a corner at vertex 0, the first line starts at that arc's end.
        PointCollection.SegmentData segment = _geometry.GetBasePathNode(0);
        if (segment != null)
        {
            if (segment.GetRadius() > 0f)
            {
                start = segment.GetEnd();
            }
        }
        start.X -= origin.X;
        start.Y -= origin.Y;
        start.X /= scale;
        start.Y /= scale;
        for (int i = 1; i <= points.Count; i++)
        {
            if (i == points.Count)
            {
                if (!_geometry.IsBasePathClosed()) break;
                i = 0;
            }
            LineSegment line = new LineSegment();
            line.ResetDefaults();
            line.LineWidth = (ushort)cellStyle.Level;
            line.Flags = (byte)penStyle.Order;
            PointF end = points[i];
            segment = _geometry.GetBasePathNode(i);
            // A corner at the end vertex shortens the line to the arc start. The arc is then
            // emitted, and the next line begins at the arc end.
            if (segment != null && segment.GetRadius() > 0f)
            {
                end = segment.GetStart();
            }
            end.X -= origin.X;
            end.Y -= origin.Y;
            end.X /= scale;
            end.Y /= scale;
            line.StartX = start.X;
            line.StartY = start.Y;
            line.EndX = end.X;
            line.EndY = end.Y;
            model.objectStore.Add(line);
            if (segment != null && segment.GetRadius() > 0f)
            {
                start = segment.GetEnd();
                start.X -= origin.X;
                start.Y -= origin.Y;
                start.X /= scale;
                start.Y /= scale;
                EllipseArcElement arc = new EllipseArcElement();
                arc.ResetDefaults();
                arc.LineWidth = (ushort)cellStyle.Level;
                arc.Flags = (byte)penStyle.Order;
                // The center is shifted and scaled like the points. Angles are converted from
                // degrees to radians, while RadiusY stays 1 and Rotation 0.
                arc.CenterX = (segment.GetCenter().X - origin.X) / scale;
                arc.CenterY = (segment.GetCenter().Y - origin.Y) / scale;
                arc.RadiusX = segment.GetRadius() / scale;
                arc.Style = 0u;
                arc.RadiusY = 1d;
                arc.StartAngle = segment.GetStartAngle() * Math.PI / 180d;
                arc.SweepAngle = segment.GetSweepAngle() * Math.PI / 180d;
                arc.Rotation = 0d;
                model.objectStore.Add(arc);
            }
            else
            {
                // Without a corner, the next line continues from this end point.
                start = end;
            }
            if (i == 0) break;
        }
        return true;
    }
    #endregion
}
