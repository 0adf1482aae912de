/*
 * Scale step for a Matrix: ApplyTransform scales by the signed factors, while ToggleFlag scales by
 * magnitudes only.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class ScaleTransform : MatrixTransform {
    private float scaleX;
    private float scaleY;
    public ScaleTransform(float scaleX, float scaleY) : base(MatrixTransform.TransformKind.SCALE) {
        this.scaleX = scaleX;
        this.scaleY = scaleY;
    }
    public override void ApplyTransform(Matrix matrix, MatrixOrder order) {
        matrix.Scale(this.scaleX, this.scaleY, order);
    }
    public override void ToggleFlag(ref bool inverted, Matrix matrix, MatrixOrder order) {
        float absX = Math.Abs(this.scaleX);
        float absY = Math.Abs(this.scaleY);
        // Scaling is skipped when both magnitudes are 1. Each negative factor flips inverted, so a
        // mirror on both axes leaves the flag as it was.
        if (absX != 1f || absY != 1f) {
            matrix.Scale(absX, absY, order);
        }
        if (this.scaleX < 0f) {
            inverted = !inverted;
        }
        if (this.scaleY < 0f) {
            inverted = !inverted;
        }
    }
}
