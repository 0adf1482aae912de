/*
 * Base for transform steps that write themselves onto a Matrix in a given order; Kind is fixed at
 * construction.
 */
using System.Drawing.Drawing2D;

/// <summary>
/// 図形を回転もしくはオフセットするための構造体です
/// </summary>
internal abstract partial class MatrixTransform
{
	public readonly TransformKind Kind;

	protected MatrixTransform(TransformKind structure)
	{
		this.Kind = structure;
	}

	//行列に変換を適用する
	public abstract void ApplyTransform(Matrix matrix, MatrixOrder order);
	//反転フラグを切り替える
	public abstract void ToggleFlag(ref bool flip, Matrix matrix, MatrixOrder order);
}
