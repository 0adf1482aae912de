/*
 * An annotation label drawn as a straight line between two points, with its measured length shown
 * as a label. Most members hand the work to a private LineShape and return a neutral value when no
 * line exists. The line is built by the constructor, CopyTo, LoadXml or ReadBinary, and setters
 * create a blank one when needed. ReleaseResources discards it. Hit testing, snapping and
 * attaching are skipped while the label is hidden or locked. XML, binary streams and Import all
 * write the start and end points, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;

internal sealed partial class ArrowLine : AnnotationLabel, IHitTarget
{
	/// <summary>
	/// Null in an instance made by the empty constructor or after ReleaseResources. Getters then
	/// return defaults such as false, -1, NaN points or zero, while setters first create a blank
	/// LineShape(true).
	/// </summary>
	private LineShape line;
	/// <summary>
	/// Kept only on this label and never passed to the line. Null until SetOpacity is called.
	/// </summary>
	private System.Nullable<float> opacity = default(System.Nullable<float>);
	/// <summary>
	/// An empty label for Clone to copy into.
	/// </summary>
	internal ArrowLine()
	{
	}
	/// <summary>
	/// The base label gets the layout border colour. The line starts with an empty-colour pen,
	/// which Attach replaces with the real pen.
	/// </summary>
	public ArrowLine(StyleConfig style, ViewSettings.PathSelection selection, int id, System.Drawing.PointF start, System.Drawing.PointF end) : base(style, selection, style.layout.BorderColor, id)
	{
		line = new LineShape(new PenSpec(System.Drawing.Color.Empty), start, end);
	}
	public override bool IsActive()
	{
		if (line == null)
		{
			return false;
		}
		return ((ISelectable)line).IsActive();
	}
	public override void SetLocked(bool locked)
	{
		if (line == null)
		{
			return;
		}
		line.SetLocked(locked);
	}
	public override bool IsLocked()
	{
		if (line == null)
		{
			return false;
		}
		return ((ISelectable)line).IsLocked();
	}
	public override void SetVisible(bool visible)
	{
		if (line == null)
		{
			return;
		}
		((ISelectable)line).SetVisible(visible);
	}
	public override string ToString()
	{
		// The text from the base class is placed into a format string looked up from resources.
		// GetDescription uses the same format.
		string format = StringResourceLoader.LookupString(-622449737);
		return string.Format(format, base.ToString());
	}
	public override string GetDescription(StyleConfig style)
	{
		string format = StringResourceLoader.LookupString(-622449737);
		return string.Format(format, base.GetDescription(style));
	}
	public System.Drawing.PointF GetStartPoint()
	{
		if (line == null)
		{
			return default(System.Drawing.PointF);
		}
		return line.GetStartPoint();
	}
	public void SetStartPoint(System.Drawing.PointF point)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetStartPoint(point);
	}
	public System.Drawing.PointF GetEndPoint()
	{
		if (line == null)
		{
			return default(System.Drawing.PointF);
		}
		return line.GetEndPoint();
	}
	public void SetEndPoint(System.Drawing.PointF point)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetEndPoint(point);
	}
	/// <summary>
	/// The Moved accessors hold the in-progress positions used while editing. Even these getters
	/// create a blank line if there is none, so calling one is not free of side effects.
	/// </summary>
	public System.Drawing.PointF GetMovedStart()
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		return line.GetMovedStart();
	}
	public void SetMovedStart(System.Drawing.PointF point)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetMovedStart(point);
	}
	public System.Drawing.PointF GetMovedEnd()
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		return line.GetMovedEnd();
	}
	public void SetMovedEnd(System.Drawing.PointF point)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetMovedEnd(point);
	}
	public System.Nullable<System.Drawing.PointF> GetMovedBend()
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		return line.GetMovedBend();
	}
	public void SetMovedBend(System.Nullable<System.Drawing.PointF> point)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetMovedBend(point);
	}
	/// <summary>
	/// The line's editing flag is updated before the base class is told, so the line is already in
	/// edit mode when the base reacts.
	/// </summary>
	protected override void OnEditingChanged(bool tracking)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetEditing(tracking);
		base.OnEditingChanged(tracking);
	}
	public override Bounds2 GetEditMode()
	{
		return base.GetEditMode();
	}
	public override void SetMode(Bounds2 mode)
	{
		base.SetMode(mode);
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.SetMode(mode);
	}
	public System.Drawing.PointF GetPointLocation(int index)
	{
		if (line == null)
		{
			return new System.Drawing.PointF(float.NaN, float.NaN);
		}
		return line.GetPointLocation(index);
	}
	public bool HasCorner(int index)
	{
		if (line == null)
		{
			return false;
		}
		return line.HasCorner(index);
	}
	/// <summary>
	/// Despite the name, this reads and writes the line's edit control id. It reads -1 when there
	/// is no line.
	/// </summary>
	public int Length
	{
		get
		{
			if (line == null)
			{
				return -1;
			}
			return line.GetEditControlId();
		}
		set
		{
			if (line == null)
			{
				line = new LineShape(true);
			}
			line.SetEditControlId(value);
		}
	}
	/// <summary>
	/// Reads -1 when there is no line. Writing creates a blank line first.
	/// </summary>
	public int Priority
	{
		get
		{
			if (line == null)
			{
				return -1;
			}
			return line.Priority;
		}
		set
		{
			if (line == null)
			{
				line = new LineShape(true);
			}
			line.Priority = value;
		}
	}
	/// <summary>
	/// The line is nulled after release, so any later call takes the no-line path instead of
	/// touching a released object.
	/// </summary>
	protected override void ReleaseResources()
	{
		base.ReleaseResources();
		if (line != null)
		{
			((ISelectable)line).Release();
			line = null;
		}
	}
	public override ShapeKind GetKind()
	{
		return ShapeKind.ArrowLine;
	}
	protected override bool IsTotalLabel()
	{
		return false;
	}
	/// <summary>
	/// The label sits at the midpoint of the line. For example, start (0,0) and end (10,4) give
	/// (5,2). It returns NaN coordinates when there is no line.
	/// </summary>
	protected override System.Drawing.PointF GetBasePoint()
	{
		if (line == null)
		{
			return new System.Drawing.PointF(float.NaN, float.NaN);
		}
		System.Drawing.PointF start;
		start = default(System.Drawing.PointF);
		System.Drawing.PointF end;
		end = default(System.Drawing.PointF);
		// While editing, the moved positions are used so the label follows the drag. Otherwise the
		// committed points are used.
		if (((ISelectable)line).IsEditing())
		{
			start = line.GetMovedStart();
			end = line.GetMovedEnd();
		}
		else
		{
			start = line.GetStartPoint();
			end = line.GetEndPoint();
		}
		return new System.Drawing.PointF(start.X + (end.X - start.X) * 0.5f, start.Y + (end.Y - start.Y) * 0.5f);
	}
	protected override decimal GetUnitFactor()
	{
		// Zero is returned when there is no line.
		if (line == null)
		{
			return new decimal(0);
		}
		// This factor is the raw length. IsTotalLabel returns false for this shape.
		return line.GetLength();
	}
	public override System.Nullable<float> GetOpacity()
	{
		return opacity;
	}
	public override void SetOpacity(System.Nullable<float> value)
	{
		opacity = value;
	}
	public HandleMode GetPointMode()
	{
		if (line == null)
		{
			return HandleMode.Normal;
		}
		return line.PointMode;
	}
	public void SetPointMode(HandleMode mode)
	{
		if (line == null)
		{
			line = new LineShape(true);
		}
		line.PointMode = mode;
	}
	/// <summary>
	/// The pen is rebuilt from the view style and draw mode on every attach, so style changes take
	/// effect. The line is attached before the base label.
	/// </summary>
	public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 offset)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return;
		}
		if (((ISelectable)this).IsLocked())
		{
			return;
		}
		if (line == null)
		{
			return;
		}
		line.GetPen().CopyFrom(CreatePen(view.Style, mode));
		line.Attach(canvas, view, mode, offset);
		base.Attach(canvas, view, mode, offset);
	}
	public void MeasureHit(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.Point point, System.Drawing.PointF location, ref HitInfo hit)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return;
		}
		if (((ISelectable)this).IsLocked())
		{
			return;
		}
		if (line == null)
		{
			return;
		}
		// The distance to the label is measured first. When it is effectively zero, the hit is on
		// the label and the line is not measured, which leaves the hit data from the label.
		GetDistanceTo(graphics, view, point, location, out hit.LabelDistance);
		if (FloatComparer.AlmostEqual(hit.LabelDistance, 0f))
		{
			return;
		}
		line.MeasureHit(graphics, view, point, location, ref hit);
	}
	public override bool HitTest(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.Point point, System.Drawing.PointF location, float tolerance)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return false;
		}
		if (((ISelectable)this).IsLocked())
		{
			return false;
		}
		if (line == null)
		{
			return false;
		}
		// A hit on the line wins straight away. Only on a miss is the base label tested.
		if (line.HitTest(graphics, view, point, location, tolerance))
		{
			return true;
		}
		return base.HitTest(graphics, view, point, location, tolerance);
	}
	public override bool Intersects(System.Drawing.Graphics graphics, IRefreshable view, Vector2 first1, Vector2 first2, System.Drawing.PointF firstPoint, Vector2 second1, Vector2 second2, System.Drawing.PointF secondPoint)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return false;
		}
		if (((ISelectable)this).IsLocked())
		{
			return false;
		}
		if (line == null)
		{
			return false;
		}
		if (line.Intersects(graphics, view, first1, first2, firstPoint, second1, second2, secondPoint))
		{
			return true;
		}
		return base.Intersects(graphics, view, first1, first2, firstPoint, second1, second2, secondPoint);
	}
	public override bool IsInside(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.Rectangle rectangle, System.Drawing.RectangleF area)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return false;
		}
		if (((ISelectable)this).IsLocked())
		{
			return false;
		}
		if (line == null)
		{
			return false;
		}
		// The shape counts as inside only when both the line and the label are inside the area.
		if (!line.IsInside(graphics, view, rectangle, area))
		{
			return false;
		}
		return base.IsInside(graphics, view, rectangle, area);
	}
	public override bool TrySnap(System.Drawing.Graphics graphics, IRefreshable view, ref System.Drawing.PointF point, float tolerance)
	{
		if (!((ISelectable)this).IsVisible())
		{
			return false;
		}
		if (((ISelectable)this).IsLocked())
		{
			return false;
		}
		if (line == null)
		{
			return false;
		}
		// Snapping uses only the line, never the label.
		return line.TrySnap(graphics, view, ref point, tolerance);
	}
	public override void Drag(System.Drawing.Graphics graphics, IRefreshable view, ref System.Drawing.PointF min, ref System.Drawing.PointF max)
	{
		// The label is dragged first, then the line, and both share the same min and max
		// references.
		base.Drag(graphics, view, ref min, ref max);
		if (line != null)
		{
			line.Drag(graphics, view, ref min, ref max);
		}
	}
	/// <summary>
	/// Returns null when there is no line or when CopyTo fails, for example when the base copy is
	/// refused.
	/// </summary>
	public override IShape Clone()
	{
		if (line == null)
		{
			return null;
		}
		ArrowLine copy = new ArrowLine();
		if (CopyTo(copy))
		{
			return copy;
		}
		return null;
	}
	public override bool CopyTo(IShape target)
	{
		if (!base.CopyTo(target))
		{
			return false;
		}
		ArrowLine other = target as ArrowLine;
		if (other == null)
		{
			return false;
		}
		// A source with no line makes the target lose its line as well, releasing it first.
		if (line == null)
		{
			if (other.line != null)
			{
				((ISelectable)other.line).Release();
				other.line = null;
			}
			return true;
		}
		// Only the start and end points are carried over from the line. A new target line gets an
		// empty-colour pen, just as in the constructor.
		if (other.line == null)
		{
			other.line = new LineShape(new PenSpec(System.Drawing.Color.Empty), line.GetStartPoint(), line.GetEndPoint());
		}
		else
		{
			other.line.SetStartPoint(line.GetStartPoint());
			other.line.SetEndPoint(line.GetEndPoint());
		}
		return true;
	}
	public override void Render(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.PointF origin, TransformMatrix matrix, EditorHost.MoveMode moveMode, float scale, System.Drawing.PointF pivot)
	{
		base.Render(graphics, view, origin, matrix, moveMode, scale, pivot);
		if (line != null)
		{
			line.RenderWithShadow(graphics, view, origin, matrix, moveMode, scale, pivot, false);
		}
	}
	protected override void CommitEdit()
	{
		base.CommitEdit();
		if (line != null)
		{
			((ISelectable)line).Commit();
		}
	}
	/// <summary>
	/// The raw length is divided by the owner's aspect ratio times 1000 and rounded to three
	/// places, with halves rounded away from zero. For example, length 5000 with ratio 2 gives
	/// 2.500. The ratio is taken as 1 when there is no owner.
	/// </summary>
	public decimal GetLength()
	{
		if (line == null)
		{
			return new decimal(0);
		}
		float scale = 1f;
		if (((ISelectable)this).GetOwner() != null)
		{
			scale = ((ISelectable)this).GetOwner().GetAspectRatio();
		}
		return decimal.Round(line.GetLength() / ((decimal)scale * new decimal(1000)), 3, System.MidpointRounding.AwayFromZero);
	}
	public override bool LoadXml(System.Xml.XmlNode node, StyleConfig style, System.Collections.Generic.Dictionary<int, string> names)
	{
		System.Xml.XmlAttributeCollection attributes = node.Attributes;
		// The start and end are read from two attributes whose names are looked up from resources.
		// SaveXml writes the same names. The line is rebuilt before the base loads the rest of the
		// node.
		System.Drawing.PointF start = XmlAttributeParser.GetPointF(attributes[StringResourceLoader.LookupString(-622449782)]);
		System.Drawing.PointF end = XmlAttributeParser.GetPointF(attributes[StringResourceLoader.LookupString(-622449770)]);
		line = new LineShape(new PenSpec(System.Drawing.Color.Empty), start, end);
		return base.LoadXml(node, style, names);
	}
	public override bool SaveXml(System.Xml.XmlNode node, StyleConfig style, System.Collections.Generic.Dictionary<int, string> names)
	{
		// Nothing is written when there is no line, and the base data is skipped too.
		if (line == null)
		{
			return false;
		}
		System.Xml.XmlDocument document = node.OwnerDocument;
		XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622449782), line.GetStartPoint());
		XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622449770), line.GetEndPoint());
		return base.SaveXml(node, style, names);
	}
	public override bool ReadBinary(System.IO.Stream stream, StyleConfig style, ExportFormat format, float scale, int version)
	{
		if (!base.ReadBinary(stream, style, format, scale, version))
		{
			return false;
		}
		System.Drawing.PointF start;
		start = default(System.Drawing.PointF);
		System.Drawing.PointF end;
		end = default(System.Drawing.PointF);
		// The second read only runs if the first one succeeded. Even on failure, a line is still
		// built from whatever points were read, and false is returned.
		bool ok = ItemSequence.Read(stream, out start);
		ok = ok && ItemSequence.Read(stream, out end);
		// Without the Unscaled flag, the points are multiplied by scale. WriteBinary does the
		// reverse by subtracting the origin and then dividing by scale.
		if ((format & ExportFormat.Unscaled) == 0)
		{
			start.X *= scale;
			start.Y *= scale;
			end.X *= scale;
			end.Y *= scale;
		}
		line = new LineShape(new PenSpec(System.Drawing.Color.Empty), start, end);
		return ok;
	}
	public override bool WriteBinary(System.IO.Stream stream, StyleConfig style, ExportFormat format, System.Drawing.PointF origin, float scale)
	{
		if (line == null)
		{
			return false;
		}
		// The base data goes first, followed by start and end, which is the order ReadBinary
		// expects.
		if (!base.WriteBinary(stream, style, format, origin, scale))
		{
			return false;
		}
		System.Drawing.PointF start = line.GetStartPoint();
		System.Drawing.PointF end = line.GetEndPoint();
		if ((format & ExportFormat.Unscaled) == 0)
		{
			// For example, start (110,20) with origin (10,0) and scale 2 is written as (50,10).
			start.X -= origin.X;
			start.Y -= origin.Y;
			start.X /= scale;
			start.Y /= scale;
			end.X -= origin.X;
			end.Y -= origin.Y;
			end.X /= scale;
			end.Y /= scale;
		}
		ItemSequence.Write(stream, start);
		ItemSequence.Write(stream, end);
		return true;
	}
	/// <summary>
	/// Builds one LineSegment in the data model, using coordinates relative to the origin and
	/// divided by scale. The Unscaled flag is not checked here, so this conversion always happens.
	/// </summary>
	public override bool Import(DataModel model, System.Drawing.Graphics graphics, StyleConfig style, System.Drawing.PointF origin, float scale)
	{
		if (line == null)
		{
			return false;
		}
		LineSegment segment = new LineSegment();
		segment.ResetDefaults();
		StyleConfig.CellStyle2 itemStyle = ResolveItemStyle(style);
		// The width comes from the item style's Level and the flags from the level style's Order.
		// Both are cast to narrower integer types.
		segment.LineWidth = (ushort)itemStyle.Level;
		StyleConfig.PenStyle levelStyle = ResolveLevelStyle(style);
		segment.Flags = (byte)levelStyle.Order;
		System.Drawing.PointF start = line.GetStartPoint();
		System.Drawing.PointF end = line.GetEndPoint();
		start.X -= origin.X;
		start.Y -= origin.Y;
		start.X /= scale;
		start.Y /= scale;
		end.X -= origin.X;
		end.Y -= origin.Y;
		end.X /= scale;
		end.Y /= scale;
		segment.StartX = start.X;
		segment.StartY = start.Y;
		segment.EndX = end.X;
		segment.EndY = end.Y;
		// The segment is added to the model's object store, and true is reported whenever a line
		// exists.
		model.objectStore.Add(segment);
		return true;
	}
}
