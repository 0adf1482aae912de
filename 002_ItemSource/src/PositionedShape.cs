/*
 * Wraps a single ArcShape as a drawable, selectable item that also carries two style indices held
 * by its IndexPair base. Nearly every member forwards to the wrapped arc after checking whether it
 * exists. When it is null, read-only queries return a neutral value, while setters and the
 * pending-value getters create one through ArcShape's bool constructor. Drawing, hit-testing,
 * snapping and selection queries are skipped for hidden or locked items. Persistence moves the
 * same five geometric values (center, radius, start angle, sweep angle, rotation) through XML, a
 * binary stream, and an export to an EllipseArcElement in a DataModel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

internal sealed class PositionedShape : IndexPair {
	/// <summary>
	/// The wrapped geometry; it is null after ReleaseResources, or after CopyTo copies from an item
	/// without one.
	/// </summary>
	private ArcShape _shape;
	/// <summary>
	/// a is the center and b the radius; c, d and e are the start angle, sweep angle and rotation;
	/// f and g are the two style indices passed to the base. The pen starts with Color.Empty and
	/// gets its color and width in Attach.
	/// </summary>
	public PositionedShape(PointF a, SizeF b, float c, float d, float e, int f, int g) : base(f, g) {
		_shape = new ArcShape(new PenSpec(Color.Empty), a, b, c, d, e);
	}
	public override bool IsActive() {
		if (_shape == null) {
			return false;
		}
		return ((ISelectable)_shape).IsActive();
	}
	public override void SetLocked(bool b) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.SetLocked(b);
	}
	public override bool IsLocked() {
		if (_shape == null) {
			return false;
		}
		return ((ISelectable)_shape).IsLocked();
	}
	public override void SetVisible(bool b) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		((ISelectable)_shape).SetVisible(b);
	}
	public override string ToString() {
		return StringResourceLoader.LookupString(-622453586);
	}
	/// <summary>
	/// These query getters return zero-like defaults when there is no arc, without creating one.
	/// </summary>
	public PointF GetLocation() {
		if (_shape == null) {
			return default(PointF);
		}
		return _shape.Center();
	}
	public void SetLocation(PointF a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.Center(a);
	}
	public SizeF GetSize() {
		if (_shape == null) {
			return default(SizeF);
		}
		return _shape.Radius();
	}
	public void SetSize(SizeF a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.Radius(a);
	}
	/// <summary>
	/// Exposes the arc's start angle; GetOpacity below exposes its sweep angle and GetCornerRadius
	/// its rotation.
	/// </summary>
	public float GetRotation() {
		if (_shape == null) {
			return 0f;
		}
		return _shape.StartAngle();
	}
	public void SetRotation(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.StartAngle(a);
	}
	public float GetOpacity() {
		if (_shape == null) {
			return 0f;
		}
		return _shape.SweepAngle();
	}
	public void SetOpacity(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.SweepAngle(a);
	}
	public float GetCornerRadius() {
		if (_shape == null) {
			return 0f;
		}
		return _shape.Rotation();
	}
	public void SetCornerRadius(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.Rotation(a);
	}
	/// <summary>
	/// Unlike the getters above, these pending-value getters create an arc when none exists, so
	/// calling one after ReleaseResources allocates a new shape.
	/// </summary>
	public PointF GetPivot() {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		return _shape.PendingCenter();
	}
	public void SetPivot(PointF a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.PendingCenter(a);
	}
	public SizeF GetExtent() {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		return _shape.PendingRadius();
	}
	public void SetExtent(SizeF a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.PendingRadius(a);
	}
	public float GetShear() {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		return _shape.PendingStartAngle();
	}
	public void SetShear(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.PendingStartAngle(a);
	}
	public float GetSkew() {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		return _shape.PendingSweepAngle();
	}
	public void SetSkew(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.PendingSweepAngle(a);
	}
	public float GetTilt() {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		return _shape.PendingRotation();
	}
	public void SetTilt(float a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.PendingRotation(a);
	}
	/// <summary>
	/// The arc switches editing state before the base is notified.
	/// </summary>
	protected override void OnEditingChanged(bool b) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.SetEditing(b);
		base.OnEditingChanged(b);
	}
	public override Bounds2 GetEditMode() {
		return base.GetEditMode();
	}
	/// <summary>
	/// The base mode is set first, then mirrored onto the arc.
	/// </summary>
	public override void SetMode(Bounds2 a) {
		base.SetMode(a);
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.SetMode(a);
	}
	/// <summary>
	/// With no arc this returns (NaN, NaN) rather than the origin.
	/// </summary>
	public PointF GetPointAt(int a) {
		if (_shape == null) {
			return new PointF(float.NaN, float.NaN);
		}
		return _shape.GetHandlePoint(a);
	}
	public bool HasPoint(int a) {
		if (_shape == null) {
			return false;
		}
		return _shape.HasHandle(a);
	}
	/// <summary>
	/// Releases the arc after the base, then clears the field so later queries fall back to their
	/// null defaults.
	/// </summary>
	protected override void ReleaseResources() {
		base.ReleaseResources();
		if (_shape != null) {
			((ISelectable)_shape).Release();
			_shape = null;
		}
	}
	public override ShapeKind GetKind() {
		return ShapeKind.Arc;
	}
	/// <summary>
	/// Indexes CellStyles with the first style index; an index below zero or past the end falls
	/// back to entry 0, so the list must hold at least one entry. Example: index 5 with three
	/// entries gives entry 0.
	/// </summary>
	protected StyleConfig.CellStyle2 GetLineStyle(IRefreshable a) {
		if (0 > FirstIndex() || FirstIndex() >= a.Style.CellStyles.Count) {
			return a.Style.CellStyles[0];
		}
		return a.Style.CellStyles[FirstIndex()];
	}
	/// <summary>
	/// Uses the same fallback for the second index into PenStyles.
	/// </summary>
	protected StyleConfig.PenStyle GetFillStyle(IRefreshable a) {
		if (0 > SecondIndex() || SecondIndex() >= a.Style.PenStyles.Count) {
			return a.Style.PenStyles[0];
		}
		return a.Style.PenStyles[SecondIndex()];
	}
	public HandleMode GetEndCap() {
		if (_shape == null) {
			return HandleMode.Normal;
		}
		return _shape.HitMode;
	}
	public void SetEndCap(HandleMode a) {
		if (_shape == null) {
			_shape = new ArcShape(true);
		}
		_shape.HitMode = a;
	}
	/// <summary>
	/// Prepares the arc's pen for the given draw mode, then hands drawing to the arc.
	/// </summary>
	public override void Attach(Canvas a, IRefreshable b, DrawMode2 c, Vector2 d) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return;
		}
		StyleConfig.CellStyle2 e = GetLineStyle(b);
		PenSpec f = _shape.Stroke();
		// Both specific modes take the style's stroke color. Both block-within modes build a gray
		// that uses Weight for red, green and blue. All other modes take the fill color. Each
		// branch reads its width from a different style accessor.
		if (c == DrawMode2.SpecificLayer || c == DrawMode2.SpecificBlock) {
			f.SetColorAndWidth(e.StrokeColor, (float)e.cem());
		} else if (c == DrawMode2.BlockInLayer || c == DrawMode2.BlockInBlock) {
			f.SetColorAndWidth(Color.FromArgb((int)e.Weight, (int)e.Weight, (int)e.Weight), (float)e.cen());
		} else {
			f.SetColorAndWidth(e.FillColor, (float)e.cel());
		}
		// A zero or negative width is raised to 1, which also keeps the division below from being
		// by zero.
		if (f.Width <= 0f) {
			f.Width = 1f;
		}
		StyleConfig.PenStyle g = GetFillStyle(b);
		float[] h = g.DashPattern();
		if (h != null) {
			// Each dash entry is scaled by one style factor in the two block modes and by the
			// other factor otherwise, then divided by the pen width. Example: entry 4, factor 2,
			// width 2 gives 4.
			for (int i = 0; i < h.Length; ++i) {
				if (c == DrawMode2.SpecificBlock || c == DrawMode2.BlockInBlock) {
					h[i] *= g.ceu();
				} else {
					h[i] *= g.jdx();
				}
				h[i] /= f.Width;
			}
			f.SetDashPattern(h);
		}
		_shape.Attach(a, b, c, d);
	}
	public void DrawOverlay(Graphics a, IRefreshable b, Point c, PointF d, ref HitInfo e) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return;
		}
		_shape.UpdateHitResult(a, b, c, d, ref e);
	}
	/// <summary>
	/// Hidden or locked items, and items without an arc, never report a hit; Intersects, IsInside
	/// and TrySnap below use the same gate.
	/// </summary>
	public override bool HitTest(Graphics a, IRefreshable b, Point c, PointF d, float e) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return false;
		}
		return _shape.HitTest(a, b, c, d, e);
	}
	public override bool Intersects(Graphics a, IRefreshable b, Vector2 c, Vector2 d, PointF e, Vector2 f, Vector2 g, PointF h) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return false;
		}
		return _shape.Intersects(a, b, c, d, e, f, g, h);
	}
	public override bool IsInside(Graphics a, IRefreshable d, Rectangle c, RectangleF b) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return false;
		}
		return _shape.IsInside(a, d, c, b);
	}
	public override bool TrySnap(Graphics a, IRefreshable d, ref PointF b, float c) {
		if (!((ISelectable)this).IsVisible() || ((ISelectable)this).IsLocked() || _shape == null) {
			return false;
		}
		return _shape.TrySnap(a, d, ref b, c);
	}
	/// <summary>
	/// Dragging and rendering skip the visibility and lock checks and only need an arc.
	/// </summary>
	public override void Drag(Graphics a, IRefreshable d, ref PointF c, ref PointF b) {
		if (_shape != null) {
			_shape.Drag(a, d, ref c, ref b);
		}
	}
	/// <summary>
	/// Carries over only the five geometric values and the two style indices; returns null when
	/// there is no arc.
	/// </summary>
	public override IShape Clone() {
		if (_shape == null) {
			return null;
		}
		PointF a = _shape.Center();
		return new PositionedShape(a, _shape.Radius(), _shape.StartAngle(), _shape.SweepAngle(), _shape.Rotation(), FirstIndex(), SecondIndex());
	}
	/// <summary>
	/// The base copy must succeed and the target must be a PositionedShape. A source without an arc
	/// releases and clears the target's arc. Otherwise the target's arc is created, or only its
	/// five geometric values are overwritten.
	/// </summary>
	public override bool CopyTo(IShape a) {
		PositionedShape b;
		if (!base.CopyTo(a)) {
			return false;
		}
		if ((b = a as PositionedShape) == null) {
			return false;
		}
		if (_shape == null) {
			if (b._shape != null) {
				((ISelectable)b._shape).Release();
				b._shape = null;
			}
			return true;
		} else {
			if (b._shape == null) {
				b._shape = new ArcShape(new PenSpec(Color.Empty), _shape.Center(), _shape.Radius(), _shape.StartAngle(), _shape.SweepAngle(), _shape.Rotation());
			} else {
				b._shape.Center(_shape.Center());
				b._shape.Radius(_shape.Radius());
				b._shape.StartAngle(_shape.StartAngle());
				b._shape.SweepAngle(_shape.SweepAngle());
				b._shape.Rotation(_shape.Rotation());
			}
			return true;
		}
	}
	/// <summary>
	/// Base rendering runs first, then the arc draws itself with a final argument of false.
	/// </summary>
	public override void Render(Graphics a, IRefreshable b, PointF c, TransformMatrix d, EditorHost.MoveMode e, float f, PointF g) {
		base.Render(a, b, c, d, e, f, g);
		if (_shape != null) {
			_shape.RenderWithShadow(a, b, c, d, e, f, g, false);
		}
	}
	protected override void CommitEdit() {
		base.CommitEdit();
		if (_shape != null) {
			((ISelectable)_shape).Commit();
		}
	}
	/// <summary>
	/// The base attributes load first. The five values then come from attributes whose keys match
	/// those SaveXml writes, and a new arc replaces any existing one.
	/// </summary>
	public override bool LoadXml(XmlNode a, StyleConfig b, Dictionary<int, string> c) {
		if (!base.LoadXml(a, b, c)) {
			return false;
		}
		XmlAttributeCollection d = a.Attributes;
		PointF e = XmlAttributeParser.GetPointF(d[StringResourceLoader.LookupString(-622445370)]);
		SizeF f = XmlAttributeParser.GetSizeF(d[StringResourceLoader.LookupString(-622445355)]);
		float g = (float)XmlAttributeParser.GetDecimal(d[StringResourceLoader.LookupString(-622459485)]);
		float h = (float)XmlAttributeParser.GetDecimal(d[StringResourceLoader.LookupString(-622445792)]);
		float i = (float)XmlAttributeParser.GetDecimal(d[StringResourceLoader.LookupString(-622445773)]);
		_shape = new ArcShape(new PenSpec(Color.Empty), e, f, g, h, i);
		return true;
	}
	/// <summary>
	/// Fails without an arc before anything is written, so no base attributes reach the node.
	/// </summary>
	public override bool SaveXml(XmlNode a, StyleConfig b, Dictionary<int, string> c) {
		if (_shape == null) {
			return false;
		}
		if (!base.SaveXml(a, b, c)) {
			return false;
		}
		XmlDocument d = a.OwnerDocument;
		XmlAttributeWriter2.AppendAttribute(d, a.Attributes, StringResourceLoader.LookupString(-622445370), _shape.Center());
		XmlAttributeWriter2.AppendAttribute(d, a.Attributes, StringResourceLoader.LookupString(-622445355), _shape.Radius());
		XmlAttributeWriter2.AppendAttribute(d, a.Attributes, StringResourceLoader.LookupString(-622459485), (decimal)_shape.StartAngle());
		XmlAttributeWriter2.AppendAttribute(d, a.Attributes, StringResourceLoader.LookupString(-622445792), (decimal)_shape.SweepAngle());
		XmlAttributeWriter2.AppendAttribute(d, a.Attributes, StringResourceLoader.LookupString(-622445773), (decimal)_shape.Rotation());
		return true;
	}
	public override bool ReadBinary(Stream a, StyleConfig b, ExportFormat c, float d, int e) {
		if (!base.ReadBinary(a, b, c, d, e)) {
			return false;
		}
		// The five values are read in the order WriteBinary writes them. && stops reading after
		// the first failure and leaves later values at zero, yet an arc is still built and the
		// failure is returned.
		PointF f = default(PointF);
		SizeF g = default(SizeF);
		float h = 0f, i = 0f, j = 0f;
		bool k = ItemSequence.Read(a, out f);
		k = k && ItemSequence.Read(a, out g);
		k = k && ItemSequence.Read(a, out h);
		k = k && ItemSequence.Read(a, out i);
		k = k && ItemSequence.Read(a, out j);
		// Unless raw coordinates are flagged, center and radius are multiplied by the scale;
		// angles are never scaled.
		if ((c & ExportFormat.RawCoordinates) == 0) {
			f.X *= d;
			f.Y *= d;
			g.Width *= d;
			g.Height *= d;
		}
		_shape = new ArcShape(new PenSpec(Color.Empty), f, g, h, i, j);
		return k;
	}
	public override bool WriteBinary(Stream a, StyleConfig b, ExportFormat c, PointF d, float e) {
		if (_shape == null) {
			return false;
		}
		if (!base.WriteBinary(a, b, c, d, e)) {
			return false;
		}
		PointF f = _shape.Center();
		SizeF g = _shape.Radius();
		float i = _shape.StartAngle(), h = _shape.SweepAngle(), j = _shape.Rotation();
		// Reverses ReadBinary's scaling: subtract the origin, then divide by the scale. Example:
		// center (110, 60), origin (10, 10) and scale 2 write (50, 25). ReadBinary only
		// multiplies, so it does not add the origin back.
		if ((c & ExportFormat.RawCoordinates) == 0) {
			f.X -= d.X;
			f.Y -= d.Y;
			f.X /= e;
			f.Y /= e;
			g.Width /= e;
			g.Height /= e;
		}
		ItemSequence.Write(a, f);
		ItemSequence.Write(a, g);
		ItemSequence.Write(a, i);
		ItemSequence.Write(a, h);
		ItemSequence.Write(a, j);
		return true;
	}
	/// <summary>
	/// Exports the arc as an EllipseArcElement. Coordinates are made relative to origin d and
	/// divided by scale e, and line width and flags come from the resolved styles.
	/// </summary>
	public override bool Import(DataModel a, Graphics b, StyleConfig c, PointF d, float e) {
		if (_shape == null) {
			return false;
		}
		EllipseArcElement f = new EllipseArcElement();
		f.ResetDefaults();
		StyleConfig.CellStyle2 g = ResolveFirstItem(c);
		f.LineWidth = (ushort)g.Level;
		StyleConfig.PenStyle h = ResolveSecondItem(c);
		f.Flags = (byte)h.Order;
		PointF i = _shape.Center();
		SizeF j = _shape.Radius();
		float k = _shape.StartAngle(), l = _shape.SweepAngle(), m = _shape.Rotation();
		bool n, o;
		// NormalizeArc may adjust the three angles by reference. Its first output selects the
		// full-ellipse case; its second selects the case where RadiusY is written as the
		// height-to-width ratio.
		Canvas.NormalizeArc(j, ref k, ref l, ref m, out n, out o);
		f.CenterX = (i.X - d.X) / e;
		f.CenterY = (i.Y - d.Y) / e;
		f.RadiusX = j.Width / e;
		if (o) {
			f.RadiusY = j.Height / j.Width;
		}
		// The first angle after normalization becomes the element's rotation, in radians.
		f.Style = (uint)(n ? 1 : 0);
		f.Rotation = k * Math.PI / 180;
		if (n) {
			f.StartAngle = 0.0;
			f.SweepAngle = 2 * Math.PI;
		} else if (o) {
			// The start (second angle) and the end (second plus third) are taken relative to that
			// rotation and converted to parametric ellipse angles with atan2(width·sin,
			// height·cos). Example: 45 degrees with no rotation, width 2 and height 1 gives
			// atan2(1.414, 0.707), about 63.4 degrees.
			double p = l * Math.PI / 180 - f.Rotation;
			p = Math.Atan2(j.Width * Math.Sin(p), j.Height * Math.Cos(p));
			double q = (l + m) * Math.PI / 180 - f.Rotation;
			q = Math.Atan2(j.Width * Math.Sin(q), j.Height * Math.Cos(q));
			// The start is made non-negative, and the end is raised by whole turns until it is at
			// least the start, so the sweep is never negative.
			while (p < 0) {
				p += 2 * Math.PI;
			}
			while (q < p) {
				q += 2 * Math.PI;
			}
			f.StartAngle = p;
			f.SweepAngle = q - p;
		} else {
			// Without either flag, the angles convert directly from degrees to radians.
			f.StartAngle = l * Math.PI / 180;
			f.SweepAngle = m * Math.PI / 180;
		}
		// The element is added to the model's store and the export reports success.
		a.objectStore.Add(f);
		return true;
	}
}
