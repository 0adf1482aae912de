using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The vertex edits of the line tools, undoable: a new line from a vertex to a point (線上), a
/// rounded corner (回転), a vertex moved to a point (移動), and a polyline split at a vertex.
/// </summary>
internal sealed class ShapeCreation : IDisposable, IRenderSink
{
	internal enum Operation
	{
		線上,
		回転,
		移動,
		SplitAtPoint,
	}

	private IShape shape;
	private FilterableTreeNode layer;
	private IShape before;
	private IShape after;
	private IShape[] created;
	private bool replaces;

	public ShapeCreation(EditorHost host, IShape shape, Operation operation, int index, PointF point, float value, LayoutOptions options)
	{
		this.shape = shape;
		this.shape.AddRef();
		this.layer = shape.GetOwner();
		if (this.layer != null)
		{
			this.layer.AddRef();
		}
		switch (operation)
		{
			case Operation.移動:
			case Operation.回転:
				this.before = shape.Clone();
				this.after = shape.Clone();
				if (this.after != null)
				{
					if (operation == Operation.移動)
					{
						SetVertex(this.after, index, point);
					}
					else
					{
						PointCollection vertices = GetVertices(this.after);
						if (vertices != null)
						{
							vertices.EnsureIndexer().SetCornerRadius(index, value);
						}
					}
				}
				break;
			case Operation.線上:
				IShape line = CreateLine(host, GetVertex(shape, index), point, options);
				this.created = line == null ? new IShape[0] : new IShape[] { line };
				break;
			case Operation.SplitAtPoint:
				this.created = Split(shape, index);
				this.replaces = true;
				break;
		}
	}

	private static PointCollection GetVertices(IShape shape)
	{
		if (shape is PolylineShape2)
		{
			return ((PolylineShape2)shape).GetPoints();
		}
		if (shape is PolylineShape)
		{
			return ((PolylineShape)shape).GetPoints();
		}
		return null;
	}

	private static PointF GetVertex(IShape shape, int index)
	{
		LineShape2 line = shape as LineShape2;
		if (line != null)
		{
			return index == 0 ? line.StartPoint() : line.EndPoint();
		}
		ArrowLine arrow = shape as ArrowLine;
		if (arrow != null)
		{
			return index == 0 ? arrow.GetStartPoint() : arrow.GetEndPoint();
		}
		PointCollection vertices = GetVertices(shape);
		// The index one past the last vertex (extending from the last end) stands for the last vertex.
		if (vertices != null && index >= 0 && index <= vertices.Count)
		{
			return vertices[Math.Min(index, vertices.Count - 1)];
		}
		return new PointF(float.NaN, float.NaN);
	}

	private static void SetVertex(IShape shape, int index, PointF point)
	{
		LineShape2 line = shape as LineShape2;
		if (line != null)
		{
			if (index == 0) line.StartPoint(point); else line.EndPoint(point);
			return;
		}
		ArrowLine arrow = shape as ArrowLine;
		if (arrow != null)
		{
			if (index == 0) arrow.SetStartPoint(point); else arrow.SetEndPoint(point);
			return;
		}
		PointCollection vertices = GetVertices(shape);
		if (vertices != null && index >= 0 && index < vertices.Count)
		{
			vertices[index] = point;
		}
	}

	/// <summary>
	/// A label line on the options' path, or a drawing line in the options' styles.
	/// </summary>
	private static IShape CreateLine(EditorHost host, PointF start, PointF end, LayoutOptions options)
	{
		if (float.IsNaN(start.X) || options == null)
		{
			return null;
		}
		if (options.HasAlignment)
		{
			ArrowLine arrow = new ArrowLine(host.GetStyleConfig(), options.Descriptor, host.GetItemSequence().NextItemNumber++, start, end);
			if (options.Wrap)
			{
				arrow.Alignment = options.Alignment;
			}
			return arrow;
		}
		return new LineShape2(start, end, options.Left, options.Top);
	}

	/// <summary>
	/// An open polyline becomes the part up to the vertex and the part from it; a closed one is
	/// opened at the vertex. Shapes that are not polylines are not split.
	/// </summary>
	private static IShape[] Split(IShape shape, int index)
	{
		PointCollection vertices = GetVertices(shape);
		if (vertices == null || index < 0 || index >= vertices.Count)
		{
			return null;
		}
		List<IShape> parts = new List<IShape>();
		if (vertices.IsClosed)
		{
			List<PointF> ring = new List<PointF>();
			for (int i = 0; i <= vertices.Count; i++)
			{
				ring.Add(vertices[(index + i) % vertices.Count]);
			}
			AddPart(parts, shape, ring);
		}
		else
		{
			if (index == 0 || index == vertices.Count - 1)
			{
				return null;
			}
			List<PointF> first = new List<PointF>();
			List<PointF> second = new List<PointF>();
			for (int i = 0; i < vertices.Count; i++)
			{
				if (i <= index) first.Add(vertices[i]);
				if (i >= index) second.Add(vertices[i]);
			}
			AddPart(parts, shape, first);
			AddPart(parts, shape, second);
		}
		return parts.ToArray();
	}

	private static void AddPart(List<IShape> parts, IShape shape, List<PointF> points)
	{
		IShape part = shape.Clone();
		if (part == null)
		{
			return;
		}
		PointCollection vertices = GetVertices(part);
		vertices.Clear();
		vertices.AddRange(points);
		vertices.IsClosed = false;
		parts.Add(part);
	}

	public void Dispose()
	{
		if (this.shape != null)
		{
			this.shape.Release();
			this.shape = null;
		}
		if (this.layer != null)
		{
			this.layer.Release();
			this.layer = null;
		}
		if (this.before != null)
		{
			this.before.Release();
			this.before = null;
		}
		if (this.after != null)
		{
			this.after.Release();
			this.after = null;
		}
		if (this.created != null)
		{
			foreach (IShape part in this.created)
			{
				part.Release();
			}
			this.created = null;
		}
	}

	public bool GetMergeable()
	{
		return false;
	}

	public void Release(EditorHost host)
	{
		if (this.shape == null)
		{
			return;
		}
		if (this.after != null)
		{
			this.after.CopyTo(this.shape);
		}
		else if (this.created != null && this.layer != null)
		{
			if (this.replaces)
			{
				// A split replaces the shape with its parts.
				host.jgp(this.shape);
				this.layer.RemoveShape(this.shape);
			}
			foreach (IShape part in this.created)
			{
				this.layer.AddShape(part, true);
			}
		}
		host.cru(EditorHost.ActionKind.Modify);
	}

	public void Undo(EditorHost host)
	{
		if (this.shape == null)
		{
			return;
		}
		if (this.before != null)
		{
			this.before.CopyTo(this.shape);
		}
		else if (this.created != null && this.layer != null)
		{
			foreach (IShape part in this.created)
			{
				host.jgp(part);
				this.layer.RemoveShape(part);
			}
			if (this.replaces)
			{
				this.layer.AddShape(this.shape, true);
			}
		}
		host.cru(EditorHost.ActionKind.Modify);
	}
}
