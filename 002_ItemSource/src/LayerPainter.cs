using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Takes shapes out of their layers; undo puts each back into the layer it came from and the
/// cursor point back where it was. With owned the caller's references pass to this record.
/// </summary>
internal sealed class LayerPainter : IDisposable, IRenderSink
{
	private IShape[] shapes;
	private FilterableTreeNode[] layers;
	private StyleConfig style;
	private bool reselect;
	private PointF point;

	public LayerPainter(ICollection<IShape> items, StyleConfig style, bool reselect, PointF point, bool owned)
	{
		this.shapes = new IShape[items.Count];
		this.layers = new FilterableTreeNode[items.Count];
		int i = 0;
		foreach (IShape item in items)
		{
			if (!owned)
			{
				item.AddRef();
			}
			this.shapes[i] = item;
			this.layers[i] = item.GetOwner();
			if (this.layers[i] != null)
			{
				this.layers[i].AddRef();
			}
			i++;
		}
		this.style = style;
		this.reselect = reselect;
		this.point = point;
	}

	public void Dispose()
	{
		if (this.shapes == null)
		{
			return;
		}
		for (int i = 0; i < this.shapes.Length; i++)
		{
			this.shapes[i].Release();
			if (this.layers[i] != null)
			{
				this.layers[i].Release();
			}
		}
		this.shapes = null;
		this.layers = null;
	}

	public bool GetMergeable()
	{
		return false;
	}

	public void Release(EditorHost host)
	{
		if (this.shapes == null)
		{
			return;
		}
		for (int i = 0; i < this.shapes.Length; i++)
		{
			host.jgp(this.shapes[i]);
			if (this.layers[i] != null)
			{
				this.layers[i].RemoveShape(this.shapes[i]);
			}
		}
		host.cru(EditorHost.ActionKind.Modify);
	}

	public void Undo(EditorHost host)
	{
		if (this.shapes == null)
		{
			return;
		}
		for (int i = 0; i < this.shapes.Length; i++)
		{
			if (this.layers[i] != null)
			{
				this.layers[i].AddShape(this.shapes[i], true);
			}
			if (this.reselect)
			{
				host.crt(this.shapes[i], false);
			}
		}
		host.jgk(this.point);
		host.cru(EditorHost.ActionKind.Modify);
	}
}
