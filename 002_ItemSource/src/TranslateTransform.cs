/*
 * Translation step for a Matrix: ApplyTransform shifts by the stored offsets, while ToggleFlag
 * does nothing, neither moving the matrix nor changing the inverted flag.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class TranslateTransform : MatrixTransform {
    private float offsetX;
    private float offsetY;
    public TranslateTransform(float offsetX, float offsetY) : base(MatrixTransform.TransformKind.TRANSLATE) {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
    }
    public override void ApplyTransform(Matrix matrix, MatrixOrder order) {
        matrix.Translate(this.offsetX, this.offsetY, order);
    }
    public override void ToggleFlag(ref bool inverted, Matrix matrix, MatrixOrder order) {
    }
}
