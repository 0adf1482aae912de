/*
 * Represents a polyline shape whose corners can be rounded, keeping all geometry and state in one
 * inner PathShape and placing its own drawing, saving and export steps around that object. The two
 * indices from IndexPair choose a cell style and a pen style, which drawing and export use for
 * color, width, dash and flags. Read-only queries return a neutral value when no path exists,
 * while most setters and collection accessors first create an empty PathShape(true). Shapes are
 * persisted as XML child elements with 1-based indices or as a binary stream of closed flag,
 * count, points and radii. Import breaks the outline into line segments and arcs in a DataModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;

/// <summary>
/// 角を丸められる折れ線で表わされる図形を表わします
/// </summary>
internal class PolylineShape2 : IndexPair, IHitTarget
{
	/// <summary>
	/// 折れ線のビジネスオブジェクト
	/// </summary>
	private PathShape pathShape = null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	internal PolylineShape2() : base(0, 0) { }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="points">折れ線の点</param>
	/// <param name="closed">true:閉じた線,false:開いた線</param>
	public PolylineShape2(ICollection<PointF> points, bool closed, int firstIndex, int secondIndex)
		: base(firstIndex, secondIndex)
	{
		// Pen color starts empty; Attach sets color, width and dashes from the styles each time it
		// draws.
		this.pathShape = new PathShape(new PenSpec(Color.Empty), points, closed);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="points">点の集合</param>
	public PolylineShape2(PointCollection points, int firstIndex, int secondIndex)
		: base(firstIndex, secondIndex)
	{
		this.pathShape = new PathShape(new PenSpec(Color.Empty), points);
	}

	public override bool IsActive()
	{
		{
			// Queries give a neutral default here without creating a path, unlike the setters
			// below, which create an empty PathShape(true) on demand.
			if (this.pathShape == null)
			{
				return false;
			}
			return ((ISelectable)this.pathShape).IsActive();
		}
	}

	public override bool IsLocked()
	{
		{
			if (this.pathShape == null)
			{
				return false;
			}
			return ((ISelectable)this.pathShape).IsLocked();
		}
	}

	public override void SetVisible(bool value)
	{
		{
			if (this.pathShape == null)
			{
				this.pathShape = new PathShape(true);
			}
			this.pathShape.SetVisible(value);
		}
	}

	public override void SetLocked(bool value)
	{
		{
			if (this.pathShape == null)
			{
				this.pathShape = new PathShape(true);
			}
			((ISelectable)this.pathShape).SetLocked(value);
		}
	}

	public override string ToString()
	{
		// Picks one of two resource strings: the first when the base path has exactly two points,
		// otherwise the second, also when no path exists.
		if (this.pathShape != null && this.pathShape.GetBasePath().Count == 2)
		{
			return StringResourceLoader.LookupString(-622458254);
		}
		return StringResourceLoader.LookupString(-622458241);
	}

	/// <summary>
	/// The base path holds the vertices that are drawn, saved and exported; the Control accessors
	/// read the separate edit path instead.
	/// </summary>
	public PointCollection GetPoints()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetBasePath();
	}

	public PointCollection.PointIndexer GetWeights()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetBasePathCursor();
	}

	public PointCollection.SegmentData GetPoint(int index)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetBasePathNode(index);
	}

	public PointCollection GetControlPoints()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetEditPath();
	}

	public PointCollection.PointIndexer GetControlWeights()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetEditPathCursor();
	}

	public PointCollection.SegmentData GetControlPoint(int index)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetEditPathNode(index);
	}

	/// <summary>
	/// 線の性質(閉じているか?)を取得します
	/// </summary>
	public bool GetClosed()
	{
		if (this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.IsBasePathClosed();
	}

	/// <summary>
	/// Writes the base path's closed flag, the same flag GetClosed returns, Clone copies and both
	/// save formats persist.
	/// </summary>
	public void SetSmooth(bool closed)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		this.pathShape.SetBasePathClosed(closed);
	}

	/// <summary>
	/// Reads the edit path's closed flag, which SetCurved writes; it is independent of the base
	/// path flag.
	/// </summary>
	public bool GetCurved()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.IsEditPathClosed();
	}

	public void SetCurved(bool closed)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		this.pathShape.SetEditPathClosed(closed);
	}

	public PointCollection.Endpoint GetPointMode()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetEditPathArrow();
	}

	public void SetPointMode(PointCollection.Endpoint mode)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		this.pathShape.SetEditPathArrow(mode);
	}

	protected override void OnEditingChanged(bool state)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		// The path's editing flag is updated before the base class handles the change.
		this.pathShape.SetEditing(state);
		base.OnEditingChanged(state);
	}

	public override Bounds2 GetEditMode()
	{
		{
			return base.GetEditMode();
		}
	}

	public override void SetMode(Bounds2 value)
	{
		{
			// Base mode is stored first, then mirrored to the path, so both hold the same Bounds2.
			base.SetMode(value);
			if (this.pathShape == null)
			{
				this.pathShape = new PathShape(true);
			}
			this.pathShape.SetMode(value);
		}
	}

	/// <summary>
	/// グリップ点を取得します
	/// </summary>
	/// <param name="index">グリップ点インデックス</param>
	public PointF GetPointLocation(int index)
	{
		if (this.pathShape == null)
		{
			// NaN coordinates signal that no path exists, so callers can test the result with
			// float.IsNaN.
			return new PointF(float.NaN, float.NaN);
		}
		return this.pathShape.GetPointLocation(index);
	}

	public bool HasCorner(int index)
	{
		if (this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.HasCorner(index);
	}

	/// <summary>
	/// グリップ点の中で選択されている点のインデックス
	/// </summary>
	public int SelectedIndex
	{
		get
		{
			// -1 means no selected grip, also when no path exists.
			if (this.pathShape == null)
			{
				return -1;
			}
			return this.pathShape.GetSelectedIndex();
		}
		set
		{
			if (this.pathShape == null)
			{
				this.pathShape = new PathShape(true);
			}
			this.pathShape.SetSelectedIndex(value);
		}
	}

	public int Priority
	{
		get
		{
			if (this.pathShape == null)
			{
				// -1 is reported when no path exists; the setter creates one so the value can be
				// stored.
				return -1;
			}
			return this.pathShape.Priority;
		}
		set
		{
			if (this.pathShape == null)
			{
				this.pathShape = new PathShape(true);
			}
			this.pathShape.Priority = value;
		}
	}

	protected override void ReleaseResources()
	{
		base.ReleaseResources();
		// The released path is nulled so later calls take the no-path branches instead of using a
		// released object.
		if (this.pathShape != null)
		{
			((ISelectable)this.pathShape).Release();
			this.pathShape = null;
		}
	}

	public override ShapeKind GetKind()
	{
		{
			return ShapeKind.Polyline;
		}
	}

	protected virtual StyleConfig.CellStyle2 GetCellStyle(IRefreshable view)
	{
		// A negative or too large FirstIndex falls back to cell style 0; e.g. index 5 with three
		// styles yields CellStyles[0].
		if (0 > FirstIndex() || FirstIndex() >= view.Style.CellStyles.Count)
		{
			return view.Style.CellStyles[0];
		}
		return view.Style.CellStyles[FirstIndex()];
	}

	protected virtual StyleConfig.PenStyle GetPenStyle(IRefreshable view)
	{
		// Same fallback as the cell style, using SecondIndex against the pen styles.
		if (0 > SecondIndex() || SecondIndex() >= view.Style.PenStyles.Count)
		{
			return view.Style.PenStyles[0];
		}
		return view.Style.PenStyles[SecondIndex()];
	}

	/// <summary>
	/// With no path the default style is Normal; the per-vertex and per-edge maps below come from
	/// the path, created on demand.
	/// </summary>
	public HandleMode GetArrowHead()
	{
		if (this.pathShape == null)
		{
			return HandleMode.Normal;
		}
		return this.pathShape.GetDefaultStyle();
	}

	public void SetArrowHead(HandleMode mode)
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		this.pathShape.SetDefaultStyle(mode);
	}

	public Dictionary<int, HandleMode> GetArrowHeads()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetVertexStyles();
	}

	public Dictionary<int, HandleMode> GetArrowTails()
	{
		if (this.pathShape == null)
		{
			this.pathShape = new PathShape(true);
		}
		return this.pathShape.GetEdgeStyles();
	}

	/// <summary>
	/// 図形を描画します
	/// </summary>
	public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 offset)
	{
		// Hidden or locked shapes, or ones without a path, draw nothing.
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return;
		}
		StyleConfig.CellStyle2 cellStyle = GetCellStyle(view);
		// Color, width and dashes are applied to the stroke returned by the path before the path
		// draws itself below.
		PenSpec pen = this.pathShape.GetStroke();
		// Print and plot use the stroke color, gray modes build a gray from Weight in all three
		// channels, and other modes use the fill color; each mode takes its own width value.
		if (mode == DrawMode2.Print || mode == DrawMode2.Plot)
		{
			pen.SetColorAndWidth(cellStyle.StrokeColor, (float)cellStyle.cem());
		}
		else if (mode == DrawMode2.PrintGray || mode == DrawMode2.PlotGray)
		{
			pen.SetColorAndWidth(Color.FromArgb((int)cellStyle.Weight, (int)cellStyle.Weight, (int)cellStyle.Weight), (float)cellStyle.cen());
		}
		else
		{
			pen.SetColorAndWidth(cellStyle.FillColor, (float)cellStyle.cel());
		}
		// A zero or negative width is raised to 1, which also keeps the dash division below from
		// dividing by zero.
		if (pen.Width <= 0f)
		{
			pen.Width = 1f;
		}
		StyleConfig.PenStyle penStyle = GetPenStyle(view);
		float[] dashes = penStyle.DashPattern();
		if (dashes != null)
		{
			// Each dash length is scaled by the plot or screen factor, then divided by pen width;
			// e.g. dash 4, factor 2, width 2 gives 4.
			for (int i = 0; i < dashes.Length; i++)
			{
				if (mode == DrawMode2.Plot || mode == DrawMode2.PlotGray)
				{
					dashes[i] *= penStyle.ceu();
				}
				else
				{
					dashes[i] *= penStyle.jdx();
				}
				dashes[i] /= pen.Width;
			}
			pen.SetDashPattern(dashes);
		}
		this.pathShape.Attach(canvas, view, mode, offset);
	}

	public void MeasureHit(Graphics graphics, IRefreshable view, Point point, PointF location, ref HitInfo hitInfo)
	{
		// As in Attach, hidden or locked shapes and those without a path never hit, intersect, lie
		// inside or snap.
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return;
		}
		this.pathShape.MeasureHit(graphics, view, point, location, ref hitInfo);
	}

	public override bool HitTest(Graphics graphics, IRefreshable view, Point point, PointF location, float tolerance)
	{
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.HitTest(graphics, view, point, location, tolerance);
	}

	public override bool Intersects(Graphics graphics, IRefreshable view, Vector2 a1, Vector2 a2, PointF location1, Vector2 b1, Vector2 b2, PointF location2)
	{
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.Intersects(graphics, view, a1, a2, location1, b1, b2, location2);
	}

	public override bool IsInside(Graphics graphics, IRefreshable view, Rectangle rectangle, RectangleF area)
	{
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.IsInside(graphics, view, rectangle, area);
	}

	public override bool TrySnap(Graphics graphics, IRefreshable view, ref PointF point, float tolerance)
	{
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || this.pathShape == null)
		{
			return false;
		}
		return this.pathShape.TrySnap(graphics, view, ref point, tolerance);
	}

	public override void Drag(Graphics graphics, IRefreshable view, ref PointF from, ref PointF to)
	{
		// Dragging is not blocked by visibility or lock, only by a missing path.
		if (this.pathShape != null)
		{
			this.pathShape.Drag(graphics, view, ref from, ref to);
		}
	}

	/// <summary>
	/// オブジェクトのコピーを作成します
	/// </summary>
	/// <returns>オブジェクトのコピー</returns>
	public override IShape Clone()
	{
		// Returns null without a path; otherwise builds a new shape from the current base points,
		// closed flag and both style indices.
		if (this.pathShape == null)
		{
			return null;
		}
		PointCollection points = GetPoints();
		return new PolylineShape2((ICollection<PointF>)points, this.pathShape.IsBasePathClosed(), FirstIndex(), SecondIndex());
	}

	public override bool CopyTo(IShape target)
	{
		if (!base.CopyTo(target))
		{
			return false;
		}
		PolylineShape2 other = target as PolylineShape2;
		if (other == null)
		{
			return false;
		}
		// The target's old path is released first; if this shape has no path the target is left
		// without one and true is still returned.
		if (other.pathShape != null)
		{
			((ISelectable)other.pathShape).Release();
			other.pathShape = null;
		}
		if (this.pathShape == null)
		{
			return true;
		}
		// The target gets a new path built from this base path through the PointCollection
		// constructor.
		other.pathShape = new PathShape(new PenSpec(Color.Empty), this.pathShape.GetBasePath());
		return true;
	}

	public override void Render(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode moveMode, float scale, PointF offset)
	{
		// The base class renders first, then the path renders with its shadow flag set to false.
		base.Render(graphics, view, origin, matrix, moveMode, scale, offset);
		if (this.pathShape != null)
		{
			this.pathShape.RenderWithShadow(graphics, view, origin, matrix, moveMode, scale, offset, false);
		}
	}

	protected override void CommitEdit()
	{
		// The base commit runs before the path commits its own edit.
		base.CommitEdit();
		if (this.pathShape != null)
		{
			((ISelectable)this.pathShape).Commit();
		}
	}

	/// <summary>
	/// 線の長さをメートル単位で返します
	/// </summary>
	public decimal GetLength()
	{
		if (this.pathShape == null)
		{
			return 0m;
		}
		// Without an owner the scale stays 1; the path length is divided by scale times 1000 and
		// rounded to 3 decimals away from zero, e.g. length 2500 with scale 1 gives 2.5.
		float scale = 1f;
		if (((ISelectable)this).GetOwner() != null)
		{
			scale = ((ISelectable)this).GetOwner().GetAspectRatio();
		}
		return decimal.Round(this.pathShape.GetLength() / ((decimal)scale * 1000m), 3, MidpointRounding.AwayFromZero);
	}

	public override bool LoadXml(XmlNode node, StyleConfig styles, Dictionary<int, string> map)
	{
		if (!base.LoadXml(node, styles, map))
		{
			return false;
		}
		// Reads the closed flag, then collects child elements that match one name, placing each by
		// its 1-based index attribute.
		bool closed = XmlAttributeParser.GetBool(node.Attributes[StringResourceLoader.LookupString(-622459529)]);
		List<PointF> points = new List<PointF>();
		List<float> radii = new List<float>();
		foreach (XmlNode child in node)
		{
			if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457330), true) != 0)
			{
				continue;
			}
			int index = XmlAttributeParser.GetInt(child.Attributes[StringResourceLoader.LookupString(-622457337)]);
			// Indices below 1 or above the node's child count are skipped, which limits how far
			// the lists can grow.
			if (index <= 0 || index > node.ChildNodes.Count)
			{
				continue;
			}
			if (points.Capacity < index)
			{
				points.Capacity = index;
			}
			// Gaps are filled with NaN points and zero radii so any index can be assigned
			// directly; e.g. indices 1 and 3 leave a NaN at position 2.
			while (index > points.Count)
			{
				points.Add(new PointF(float.NaN, float.NaN));
			}
			while (index > radii.Count)
			{
				radii.Add(0f);
			}
			// A repeated index overwrites the earlier point and radius.
			points[index - 1] = XmlAttributeParser.GetPointF(child.Attributes[StringResourceLoader.LookupString(-622453871)]);
			radii[index - 1] = (float)XmlAttributeParser.GetDecimal(child.Attributes[StringResourceLoader.LookupString(-622449671)]);
		}
		// Slots never filled stay NaN and are removed from both lists together, so radii stay
		// aligned and order is kept; e.g. indices 1 and 3 become positions 0 and 1.
		for (int i = points.Count - 1; i >= 0; i--)
		{
			if (float.IsNaN(points[i].X))
			{
				points.RemoveAt(i);
				radii.RemoveAt(i);
			}
		}
		this.pathShape = new PathShape(new PenSpec(Color.Empty), (ICollection<PointF>)points, closed);
		// Only nonzero radii are applied, after the path exists, at their compacted positions.
		for (int i = 0; i < radii.Count; i++)
		{
			if (radii[i] != 0f)
			{
				this.pathShape.GetBasePathCursor().SetCornerRadius(i, radii[i]);
			}
		}
		return true;
	}

	public override bool SaveXml(XmlNode node, StyleConfig styles, Dictionary<int, string> map)
	{
		// Without a path nothing is written and false is returned.
		if (this.pathShape == null)
		{
			return false;
		}
		if (!base.SaveXml(node, styles, map))
		{
			return false;
		}
		XmlDocument document = node.OwnerDocument;
		XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622459529), this.pathShape.IsBasePathClosed());
		PointCollection points = this.pathShape.GetBasePath();
		// Elements are appended from last vertex to first, each with its 1-based index, so LoadXml
		// restores order from the index and not from element order.
		for (int i = points.Count - 1; i >= 0; i--)
		{
			XmlElement element = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457337), i + 1);
			XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622453871), points[i]);
			PointCollection.SegmentData segment = this.pathShape.GetBasePathNode(i);
			// The radius attribute is written only for positive radii.
			if (segment != null && segment.GetRadius() > 0f)
			{
				XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622449671), (decimal)segment.GetRadius());
			}
			node.AppendChild(element);
		}
		return true;
	}

	public override bool ReadBinary(Stream stream, StyleConfig styles, ExportFormat format, float scale, int version)
	{
		if (!base.ReadBinary(stream, styles, format, scale, version))
		{
			return false;
		}
		bool closed;
		// Reads closed flag, count, then a point and radius per vertex; after a failed read ok
		// stays false and the loop stops, but a path is still built from what was read.
		bool ok = ItemSequence.Read(stream, out closed);
		int count = 0;
		ok = ok && ItemSequence.Read(stream, out count);
		List<PointF> points = new List<PointF>();
		List<float> radii = new List<float>();
		PointF point = default(PointF);
		decimal radius = 0m;
		for (int i = 0; ok && i < count; i++)
		{
			ok = ok && ItemSequence.Read(stream, out point);
			// Unless the format is Raw, coordinates are multiplied by scale, matching the division
			// by scale in WriteBinary.
			if ((format & ExportFormat.Raw) == 0)
			{
				point.X *= scale;
				point.Y *= scale;
			}
			points.Add(point);
			ok = ok && ItemSequence.Read(stream, out radius);
			// Radii are scaled in every format, unlike points.
			radii.Add((float)radius * scale);
		}
		this.pathShape = new PathShape(new PenSpec(Color.Empty), (ICollection<PointF>)points, closed);
		for (int i = 0; i < radii.Count; i++)
		{
			if (radii[i] != 0f)
			{
				this.pathShape.GetBasePathCursor().SetCornerRadius(i, radii[i]);
			}
		}
		return ok;
	}

	public override bool WriteBinary(Stream stream, StyleConfig styles, ExportFormat format, PointF origin, float scale)
	{
		if (this.pathShape == null)
		{
			return false;
		}
		if (!base.WriteBinary(stream, styles, format, origin, scale))
		{
			return false;
		}
		// Layout: closed flag, point count, then per vertex the point and its radius as a decimal,
		// zero for a corner that is not rounded.
		ItemSequence.Write(stream, this.pathShape.IsBasePathClosed());
		IList<PointF> points = this.pathShape.GetBasePath();
		ItemSequence.Write(stream, points.Count);
		for (int i = 0; i < points.Count; i++)
		{
			PointF point = points[i];
			// Non-Raw output makes points relative to origin and divides by scale; e.g. point
			// (120,40), origin (20,0), scale 10 gives (10,4).
			if ((format & ExportFormat.Raw) == 0)
			{
				point.X -= origin.X;
				point.Y -= origin.Y;
				point.X /= scale;
				point.Y /= scale;
			}
			ItemSequence.Write(stream, point);
			PointCollection.SegmentData segment = this.pathShape.GetBasePathNode(i);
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
	/// 図形を線分と円弧に分解して出力します
	/// </summary>
	public override bool Import(DataModel model, Graphics graphics, StyleConfig styles, PointF origin, float scale)
	{
		if (this.pathShape == null)
		{
			return false;
		}
		// Level of the cell style and Order of the pen style become each element's width and
		// flags.
		StyleConfig.CellStyle2 cellStyle = ResolveFirstItem(styles);
		StyleConfig.PenStyle penStyle = ResolveSecondItem(styles);
		IList<PointF> points = this.pathShape.GetBasePath();
		// Starts at vertex 0, or at the end of its arc when that corner is rounded.
		PointF start = points[0];
		PointCollection.SegmentData segment = this.pathShape.GetBasePathNode(0);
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
		// Visits vertices 1 to Count-1; for a closed path, reaching Count wraps to vertex 0 for
		// the closing segment, and the i == 0 check below then ends the loop.
		for (int i = 1; i <= points.Count; i++)
		{
			if (i == points.Count)
			{
				if (!this.pathShape.IsBasePathClosed())
				{
					break;
				}
				i = 0;
			}
			LineSegment line = new LineSegment();
			line.ResetDefaults();
			line.LineWidth = (ushort)cellStyle.Level;
			line.Flags = (byte)penStyle.Order;
			PointF end = points[i];
			segment = this.pathShape.GetBasePathNode(i);
			// A rounded corner cuts the straight segment short at the point where its arc starts.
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
			// After a rounded corner an arc is added and the next segment starts at the arc's end;
			// otherwise it starts at this vertex. Arc angles are converted from degrees to
			// radians.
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
				start = end;
			}
			if (i == 0)
			{
				break;
			}
		}
		return true;
	}
}
