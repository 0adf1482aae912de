/*
 * Rotation step for a Matrix: ApplyTransform rotates by angle, and ToggleFlag rotates by its
 * negation when inverted is set, leaving the flag itself unchanged.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class RotateTransform : MatrixTransform {
    private float angle;
    public RotateTransform(float angle) : base(MatrixTransform.TransformKind.ROTATE) {
        this.angle = angle;
    }
    public override void ApplyTransform(Matrix matrix, MatrixOrder order) {
        matrix.Rotate(this.angle, order);
    }
    public override void ToggleFlag(ref bool inverted, Matrix matrix, MatrixOrder order) {
        if (inverted) {
            matrix.Rotate(-this.angle, order);
        }
        else {
            matrix.Rotate(this.angle, order);
        }
    }
}
