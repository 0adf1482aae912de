using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

/// <summary>
/// Base of every shape. Holds the id, the owning layer, the reference count, the edit state and
/// the pending-copy switch; the drawing, picking, storing and moving slots are left to each kind.
/// A shape starts with one reference for its creator and releases its resources when the last
/// reference goes.
/// </summary>
internal abstract class ISelectable : IShape
{
	private ulong id;

	private int refCount = 1;

	private FilterableTreeNode owner;

	private bool editing;

	private Bounds2 mode;

	private bool active;

	private bool locked;

	private float? opacity;

	public ulong GetId()
	{
		return id;
	}

	public void SetId(ulong value)
	{
		id = value;
	}

	/// <summary>
	/// Shapes order by id, so a layer's sorted lists find a shape by its id.
	/// </summary>
	public int CompareTo(IShape other)
	{
		if (other == null)
		{
			return 1;
		}
		return id.CompareTo(other.GetId());
	}

	/// <summary>
	/// The layer the shape belongs to, null while it belongs to none.
	/// </summary>
	public virtual FilterableTreeNode CurrentEngine
	{
		get { return owner; }
		set { owner = value; }
	}

	public FilterableTreeNode GetOwner()
	{
		return CurrentEngine;
	}

	public void AddSegment(FilterableTreeNode node)
	{
		CurrentEngine = node;
	}

	/// <summary>
	/// Takes the shape out of its layer's lists.
	/// </summary>
	public void Detach()
	{
		FilterableTreeNode node = CurrentEngine;
		if (node != null)
		{
			node.RemoveShape(this);
		}
	}

	/// <summary>
	/// True while the shape has no layer or its layer is shown.
	/// </summary>
	public virtual bool GetMode
	{
		get { return (owner == null) || owner.IsBusy(); }
	}

	public bool IsVisible()
	{
		return GetMode;
	}

	/// <summary>
	/// Once the count has reached zero it is never raised again.
	/// </summary>
	public void AddRef()
	{
		if (refCount > 0)
		{
			refCount++;
		}
	}

	public void Release()
	{
		refCount--;
		if (refCount == 0)
		{
			ReleaseResources();
		}
	}

	public bool IsEditing()
	{
		return editing;
	}

	/// <summary>
	/// True creates the pending copy the moves work on (an existing one is kept), false drops it.
	/// </summary>
	public void SetEditing(bool value)
	{
		editing = value;
		OnEditingChanged(value);
	}

	/// <summary>
	/// Writes the pending copy back into the shape and drops it.
	/// </summary>
	public void Commit()
	{
		if (editing)
		{
			CommitEdit();
			SetEditing(false);
		}
	}

	/// <summary>
	/// Computes the moved copy for the transform and, with commit, makes it the shape's geometry.
	/// </summary>
	public void RenderWithShadow(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float zoom, PointF offset, bool commit)
	{
		SetEditing(true);
		Render(graphics, view, origin, matrix, mode, zoom, offset);
		if (commit)
		{
			Commit();
		}
	}

	/// <summary>
	/// Applies the matrix alone (no origin, scale or offset) to the shape.
	/// </summary>
	public void Highlight(Graphics graphics, IRefreshable view, TransformMatrix matrix, bool commit)
	{
		RenderWithShadow(graphics, view, PointF.Empty, matrix, default(EditorHost.MoveMode), 1f, PointF.Empty, commit);
	}

	public virtual Bounds2 GetEditMode()
	{
		return mode;
	}

	public virtual void SetMode(Bounds2 value)
	{
		mode = value;
	}

	public virtual bool IsActive()
	{
		return active;
	}

	public virtual void SetLocked(bool value)
	{
		active = value;
	}

	/// <summary>
	/// A locked shape is left out of drawing and picking.
	/// </summary>
	public virtual bool IsLocked()
	{
		return locked;
	}

	/// <summary>
	/// Sets the IsLocked flag: true keeps the shape out of drawing and picking; the tools clear it
	/// with false when they let go of a shape.
	/// </summary>
	public virtual void SetVisible(bool value)
	{
		locked = value;
	}

	/// <summary>
	/// Scale used in place of the layer's while set.
	/// </summary>
	public virtual float? GetOpacity()
	{
		return opacity;
	}

	public virtual void SetOpacity(float? value)
	{
		opacity = value;
	}

	/// <summary>
	/// Called when the shape leaves its layer.
	/// </summary>
	public virtual void Invalidate()
	{
	}

	protected virtual void OnEditingChanged(bool editing)
	{
	}

	protected virtual void CommitEdit()
	{
	}

	protected virtual void ReleaseResources()
	{
	}

	public abstract ShapeKind GetKind();

	public abstract void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 origin);

	public abstract bool HitTest(Graphics graphics, IRefreshable view, Point point, PointF origin, float zoom);

	public abstract bool Intersects(Graphics graphics, IRefreshable view, Vector2 start1, Vector2 end1, PointF offset1, Vector2 start2, Vector2 end2, PointF offset2);

	public abstract bool IsInside(Graphics graphics, IRefreshable view, Rectangle screenArea, RectangleF modelArea);

	/// <summary>
	/// Moves point onto a feature of the shape within tolerance; a shape with none to snap to
	/// returns false.
	/// </summary>
	public virtual bool TrySnap(Graphics graphics, IRefreshable view, ref PointF point, float tolerance)
	{
		return false;
	}

	public abstract bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> names);

	public abstract bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> names);

	public abstract bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float zoom, int version);

	public abstract bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF offset, float zoom);

	public abstract bool Import(DataModel model, Graphics graphics, StyleConfig style, PointF offset, float zoom);

	public abstract bool Validate(StyleConfig style);

	public abstract void Bind(IRefreshable view);

	public abstract void Drag(Graphics graphics, IRefreshable view, ref PointF start, ref PointF end);

	public abstract IShape Clone();

	public abstract bool CopyTo(IShape other);

	public abstract void GetSize(ref int width, ref int height);

	public abstract void Render(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float zoom, PointF offset);

	/// <summary>
	/// Moves each point by -origin, through the matrix (if any), scales it and moves it by offset.
	/// </summary>
	public static void TransformPoints(PointF[] points, PointF origin, TransformMatrix matrix, float scale, PointF offset)
	{
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new PointF(points[i].X - origin.X, points[i].Y - origin.Y);
		}
		if (matrix != null)
		{
			matrix.TransformPoints(points);
		}
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new PointF(points[i].X * scale + offset.X, points[i].Y * scale + offset.Y);
		}
	}

	/// <summary>
	/// Lengths follow the scale and the matrix's area factor; position does not touch them.
	/// </summary>
	public static void TransformPoints(float[] lengths, PointF origin, TransformMatrix matrix, float scale, PointF offset)
	{
		float factor = scale;
		if (matrix != null)
		{
			float[] e = matrix.GetElements();
			factor *= (float)Math.Sqrt(Math.Abs(e[0] * e[3] - e[1] * e[2]));
		}
		for (int i = 0; i < lengths.Length; i++)
		{
			lengths[i] *= factor;
		}
	}

	public static float ScaleAbout(float length, PointF origin, float scale, PointF offset)
	{
		return length * scale;
	}

	/// <summary>
	/// An offset is relative, so only the scale changes it.
	/// </summary>
	public static Vector2 TransformOffset(Vector2 offset, PointF origin, float scale, PointF pivot)
	{
		return new Vector2(offset.GetX() * scale, offset.GetY() * scale);
	}
}
