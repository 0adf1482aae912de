internal abstract partial class MatrixTransform
{
	/// <summary>
	/// Which step a transform is.
	/// </summary>
	public enum TransformKind
	{
		TRANSLATE,
		ROTATE,
		SCALE,
		Flip,
	}
}
