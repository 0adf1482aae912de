using System;
using System.Drawing;

/// <summary>
/// Moves a point annotation's target (to a place, or by a distance) and, when given, its label
/// point; undo puts both back.
/// </summary>
internal sealed class PointMoveAction : IDisposable, IRenderSink
{
	public enum MoveKind
	{
		Absolute,
		Relative,
	}

	private PointHandle point;
	private PointF oldTarget;
	private PointF oldLocal;
	private PointF newTarget;
	private PointF? newLocal;
	private bool select;

	public PointMoveAction(EditorHost host, PointHandle point, MoveKind kind, bool select, PointF target, PointF? local)
	{
		this.point = point;
		this.point.SetEditing(false);
		this.point.SetMode(Bounds2.None);
		this.point.AddRef();
		this.oldTarget = point.TargetPosition();
		this.oldLocal = point.LocalPosition();
		this.newTarget = kind == MoveKind.Absolute ? target : new PointF(this.oldTarget.X + target.X, this.oldTarget.Y + target.Y);
		this.newLocal = local;
		this.select = select;
	}

	public void Dispose()
	{
		if (this.point != null)
		{
			this.point.Release();
			this.point = null;
		}
	}

	public bool GetMergeable()
	{
		return false;
	}

	public void Release(EditorHost host)
	{
		if (this.point == null)
		{
			return;
		}
		this.point.TargetPosition(this.newTarget);
		// The moved pivot becomes the point's reference vertex.
		((ISelectable)this.point).Commit();
		if (this.newLocal.HasValue)
		{
			this.point.LocalPosition(this.newLocal.Value);
		}
		if (this.select)
		{
			host.crt(this.point, false);
		}
		host.cru(EditorHost.ActionKind.Modify);
	}

	public void Undo(EditorHost host)
	{
		if (this.point == null)
		{
			return;
		}
		this.point.TargetPosition(this.oldTarget);
		this.point.LocalPosition(this.oldLocal);
		host.cru(EditorHost.ActionKind.Modify);
	}
}
