/*
 * Wraps a GDI+ Matrix together with an optional extra matrix and records at construction whether
 * the matrix mirrors orientation. The constructors keep the Matrix they are given and dispose it
 * in Dispose. Clone and Invert build independent copies. The forwarding methods apply or combine
 * the main matrix, and MultiplyWithExtra combines the extra one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// <c>Matrix</c> を保持し、追加の行列と座標系の反転の有無を扱います。
/// </summary>
sealed partial class TransformMatrix : IDisposable
{
    readonly Matrix matrix;
    Matrix extraMatrix;

    // 座標系が反転しているかどうか。
    readonly bool flipped;

    public TransformMatrix(Matrix source)
    {
        matrix = source;
        extraMatrix = null;
        // Maps the unit vectors through the matrix. The 2×2 determinant of the results is negative
        // when orientation is mirrored: a scale of (-1, 1) gives (-1, 0) and (0, 1), so lr = -1
        // and flipped is true.
        var x = new PointF[] { new PointF(1, 0), new PointF(0, 1) };
        matrix.TransformVectors(x);
        float lr;
        {
            var x0_x = x[0].X;
            var x0_y = x[0].Y;
            var x1_x = x[1].X;
            var x1_y = x[1].Y;
            lr = x0_x * x1_y - x1_x * x0_y;
        }
        flipped = lr < 0 ? true : false;
    }

    public TransformMatrix(Matrix source, TransformMatrix other, MatrixOrder order)
    {
        // source is multiplied in place by the other instance's matrix before it is stored, so the
        // caller's Matrix becomes the combined result.
        source.Multiply(other.matrix, order);
        matrix = source;
        extraMatrix = null;
        var x = new PointF[] { new PointF(1, 0), new PointF(0, 1) };
        matrix.TransformVectors(x);
        float lr;
        {
            var x0_x = x[0].X;
            var x0_y = x[0].Y;
            var x1_x = x[1].X;
            var x1_y = x[1].Y;
            lr = x0_x * x1_y - x1_x * x0_y;
        }
        flipped = lr < 0 ? true : false;
    }

    /// <summary>
    /// Deep copy: both matrices are cloned, so disposing either instance leaves the other usable.
    /// </summary>
    TransformMatrix(TransformMatrix a)
    {
        if (a.matrix == null)
        {
            matrix = null;
        }
        else
        {
            matrix = a.matrix.Clone();
        }
        if (a.extraMatrix == null)
        {
            extraMatrix = null;
        }
        else
        {
            extraMatrix = a.extraMatrix.Clone();
        }
        flipped = a.flipped;
    }

    public void SetExtraMatrix(Matrix inv)
    {
        extraMatrix = inv;
    }

    public bool IsFlipped()
    {
        return flipped;
    }

    public TransformMatrix Invert()
    {
        var inf = matrix.Clone();
        // A singular matrix is kept unchanged instead of being inverted, and the new instance
        // recomputes flipped from the result.
        if (inf.IsInvertible) inf.Invert();
        var b = new TransformMatrix(inf);
        if (extraMatrix != null)
        {
            inf = extraMatrix.Clone();
            if (inf.IsInvertible) inf.Invert();
            b.extraMatrix = inf;
        }
        return b;
    }

    public TransformMatrix Clone()
    {
        return new TransformMatrix(this);
    }
}


partial class TransformMatrix
{
    /// <summary>
    /// Returns a clone, which the caller owns and must dispose.
    /// </summary>
    public Matrix GetMatrix()
    {
        return matrix.Clone();
    }

    public void TransformPoints(Point[] pts)
    {
        matrix.TransformPoints(pts);
    }

    public void TransformPoints(PointF[] pts)
    {
        matrix.TransformPoints(pts);
    }

    public void TransformVectors(Point[] pts)
    {
        matrix.TransformVectors(pts);
    }

    public void TransformVectors(PointF[] pts)
    {
        matrix.TransformVectors(pts);
    }

    public void VectorTransformPoints(Point[] pts)
    {
        matrix.VectorTransformPoints(pts);
    }

    public float[] GetElements()
    {
        return matrix.Elements;
    }

    public bool IsIdentity()
    {
        return matrix.IsIdentity;
    }

    public bool IsInvertible()
    {
        return matrix.IsInvertible;
    }

    public float GetOffsetX()
    {
        return matrix.OffsetX;
    }

    public float GetOffsetY()
    {
        return matrix.OffsetY;
    }

    /// <summary>
    /// The argument is multiplied by this matrix and changed in place; this instance stays
    /// unchanged.
    /// </summary>
    public void Multiply(Matrix inv, MatrixOrder order)
    {
        inv.Multiply(matrix, order);
    }

    /// <summary>
    /// Does nothing until SetExtraMatrix has supplied a matrix.
    /// </summary>
    public void MultiplyWithExtra(Matrix inv, MatrixOrder order)
    {
        if (extraMatrix == null) return;
        inv.Multiply(extraMatrix, order);
    }
}

partial class TransformMatrix // Idisposable
{
    /// <summary>
    /// The matrix passed to SetExtraMatrix is disposed here as well, and the field is cleared
    /// afterwards.
    /// </summary>
    public void Dispose()
    {
        if (matrix != null) matrix.Dispose();
        if (extraMatrix != null)
        {
            extraMatrix.Dispose();
            extraMatrix = null;
        }
    }
}
