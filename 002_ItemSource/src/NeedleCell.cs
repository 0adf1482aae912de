using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// 表計算シートのラベルセル。
/// </summary>
internal sealed class NeedleCell : GrapeCity.Win.MultiRow.LabelCell {
    private EditorHost gauge = null;

    public override object Clone() {
        NeedleCell clone = base.Clone() as NeedleCell;
        clone.SetGauge(this.GetGauge());
        return clone;
    }

    /// <summary>
    /// Value must hold a boxed float. The unboxing cast below throws for any other type.
    /// </summary>
    public override Type FormattedValueType {
        get {
            return typeof(float);
        }
    }

    protected override void PaintCellForeground(GrapeCity.Win.MultiRow.CellPaintingEventArgs e) {
        // Nothing is drawn until a gauge is set.
        if (this.GetGauge() == null) {
            return;
        }
        float angle = (float)this.Value;
        Rectangle bounds = e.CellBounds;
        PointF center = new PointF(bounds.Size.Width / 2f + bounds.X, bounds.Size.Height / 2f + bounds.Y);
        MatrixScope scope = new MatrixScope(this.GetGauge());
        try {
            // The angle is in degrees and negated, so that positive values turn counter-clockwise
            // on the y-down screen. Rotating before translating turns the line about its own
            // middle, which then moves to the cell centre.
            scope.GetMatrix().Rotate(-angle, MatrixOrder.Append);
            scope.GetMatrix().Translate(center.X, center.Y, MatrixOrder.Append);
            Canvas.GraphicsState state = new Canvas.GraphicsState(e.Graphics, scope.GetMatrix());
            try {
                Size size = e.CellBounds.Size;
                // The line spans twice the cell width so that it reaches the cell edges at any
                // angle.
                e.Graphics.DrawLine(Pens.Black, new PointF(-size.Width, 0f), new PointF(size.Width, 0f));
            }
            finally {
                ((IDisposable)state).Dispose();
            }
        }
        finally {
            ((IDisposable)scope).Dispose();
        }
    }

    public EditorHost GetGauge() {
        return gauge;
    }

    public void SetGauge(EditorHost value) {
        gauge = value;
    }
}
