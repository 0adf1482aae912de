using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Puts shapes through a transform (about origin, through the matrix, to offset). Without a target
/// layer the shapes themselves change; with one, transformed copies are added to it. Undo puts the
/// old geometry back or takes the copies out again.
/// </summary>
internal sealed class ItemPainter : IDisposable, IRenderSink
{
	private IShape[] shapes;
	private IShape[] before;
	private IShape[] after;
	private FilterableTreeNode target;
	private TransformMatrix matrix;
	private PointF origin;
	private PointF offset;
	private bool select;
	private bool mergeable;

	public ItemPainter(ICollection<IShape> items, FilterableTreeNode target, bool select, TransformMatrix matrix, PointF origin, PointF offset, bool mergeable)
	{
		this.shapes = new IShape[items.Count];
		this.before = new IShape[items.Count];
		int i = 0;
		foreach (IShape item in items)
		{
			item.AddRef();
			this.shapes[i] = item;
			// The geometry as it is now, for undo; a shape that cannot be copied is left as it is.
			this.before[i] = item.Clone();
			i++;
		}
		this.target = target;
		if (this.target != null)
		{
			this.target.AddRef();
		}
		this.matrix = matrix == null ? null : matrix.Clone();
		this.origin = origin;
		this.offset = offset;
		this.select = select;
		this.mergeable = mergeable;
	}

	public void Dispose()
	{
		Release(this.shapes);
		Release(this.before);
		Release(this.after);
		this.shapes = null;
		this.before = null;
		this.after = null;
		if (this.target != null)
		{
			this.target.Release();
			this.target = null;
		}
		if (this.matrix != null)
		{
			this.matrix.Dispose();
			this.matrix = null;
		}
	}

	private static void Release(IShape[] list)
	{
		if (list == null)
		{
			return;
		}
		foreach (IShape shape in list)
		{
			if (shape != null)
			{
				shape.Release();
			}
		}
	}

	public bool GetMergeable()
	{
		return this.mergeable;
	}

	/// <summary>
	/// The transformed geometry is worked out on the first run, when a view is at hand.
	/// </summary>
	private void BuildResult(EditorHost host)
	{
		if (this.after != null)
		{
			return;
		}
		this.after = new IShape[this.before.Length];
		EditorHost.MoveMode mode = this.matrix == null ? EditorHost.MoveMode.Move : EditorHost.MoveMode.Preview;
		using (Graphics g = host.CreateGraphics())
		{
			for (int i = 0; i < this.before.Length; i++)
			{
				if (this.before[i] == null)
				{
					continue;
				}
				this.after[i] = this.before[i].Clone();
				if (this.after[i] != null)
				{
					this.after[i].RenderWithShadow(g, host, this.origin, this.matrix, mode, 1f, this.offset, true);
				}
			}
		}
	}

	public void Release(EditorHost host)
	{
		if (this.shapes == null)
		{
			return;
		}
		BuildResult(host);
		for (int i = 0; i < this.shapes.Length; i++)
		{
			if (this.after[i] == null)
			{
				continue;
			}
			// The placed geometry replaces the preview the shape showed.
			this.shapes[i].SetEditing(false);
			if (this.target != null)
			{
				this.target.AddShape(this.after[i], true);
			}
			else
			{
				this.after[i].CopyTo(this.shapes[i]);
			}
			if (this.select)
			{
				host.crt(this.target != null ? this.after[i] : this.shapes[i], false);
			}
		}
		// A shown base point goes with the shapes to where they were put.
		if (this.select && host.jgj())
		{
			host.jgk(this.offset);
		}
		host.cru(EditorHost.ActionKind.Modify);
	}

	public void Undo(EditorHost host)
	{
		if (this.shapes == null || this.after == null)
		{
			return;
		}
		for (int i = 0; i < this.shapes.Length; i++)
		{
			if (this.after[i] == null)
			{
				continue;
			}
			if (this.target != null)
			{
				host.jgp(this.after[i]);
				this.target.RemoveShape(this.after[i]);
			}
			else
			{
				this.before[i].CopyTo(this.shapes[i]);
			}
		}
		if (this.select && host.jgj())
		{
			host.jgk(this.origin);
		}
		host.cru(EditorHost.ActionKind.Modify);
	}
}
