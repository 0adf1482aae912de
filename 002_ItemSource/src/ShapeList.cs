/*
 * Holds MatrixTransform items and applies one matrix to all of them, appended after each item's
 * own transform.
 */
using System.Drawing.Drawing2D;

internal sealed class ShapeList
{
	private System.Collections.Generic.List<MatrixTransform> items = new System.Collections.Generic.List<MatrixTransform>();

	public ShapeList()
	{
	}

	public bool IsEmpty()
	{
		return this.items.Count == 0;
	}

	public void Add(MatrixTransform _add)
	{
		this.items.Add(_add);
	}

	public void Transform(Matrix _matrix)
	{
		foreach (MatrixTransform current in this.items)
		{
			current.ApplyTransform(_matrix, MatrixOrder.Append);
		}
	}

	public void TransformWithFlag(ref bool _isFirst, Matrix _matrix)
	{
		foreach (MatrixTransform current in this.items)
		{
			// Every item gets the same ref flag, so a change made by one item is seen by the next.
			current.ToggleFlag(ref _isFirst, _matrix, MatrixOrder.Append);
		}
	}
}
