/*
 * Maps between a window's pixel space and a document space whose Y axis points up and whose
 * reference area is centered on zero. UpdateLayout derives the page bounds from the reference
 * size. It also derives a view rectangle from that size, the zoom, the margin factor and the
 * origin, stretched to the page's aspect ratio, plus a fitScale of document units per pixel. Every
 * setter reruns it, so the point, vector, size and rectangle conversions read those cached values.
 * Static helpers snap directions to 15 degree steps, place points at fixed distances and intersect
 * two segments.
 */
using System;
using System.Drawing;

internal sealed class ViewportTransform
{
    private readonly bool useCanvasReference;
    /// <summary>
    /// Multiplies the reference size before zoom divides it, so the default 1.01 leaves about half
    /// a percent of room on each side.
    /// </summary>
    private readonly float zoomMargin;
    private Project project;
    private StyleConfig styleConfig;
    private ItemSequence canvas;
    /// <summary>
    /// Pixel size of the drawing surface; its height flips Y in every point and rectangle
    /// conversion here.
    /// </summary>
    private Size pageSize = new Size(0, 0);
    private Size referenceSize = new Size(841, 594);
    private PointF origin = new PointF(0, 0);
    private float zoom = 1f;
    /// <summary>
    /// Reference size centered on zero; unlike viewBounds it ignores origin and zoom.
    /// </summary>
    private RectangleF pageBounds = new RectangleF();
    /// <summary>
    /// Document-space rectangle shown in the window and document units per pixel, both recomputed
    /// only by UpdateLayout.
    /// </summary>
    private RectangleF viewBounds = new RectangleF();
    private float fitScale = 1f;

    public ViewportTransform(Size mPaperSize, Project mDocInfo, StyleConfig mDisplaySetting, ItemSequence mCanvasProp, float zoomRate = 1.01f, bool isXDac = true)
    {
        // When set, the reference size is read from and written to canvas.PaperSize. Otherwise this
        // instance keeps it, starting at 841 by 594.
        this.useCanvasReference = isXDac;
        this.pageSize = mPaperSize;
        this.zoomMargin = zoomRate;
        this.project = mDocInfo;
        this.styleConfig = mDisplaySetting;
        this.canvas = mCanvasProp;
        this.UpdateLayout();
    }

    public Project GetScaleBounds()
    {
        return this.project;
    }

    public StyleConfig GetShapeStyle()
    {
        return this.styleConfig;
    }

    public ItemSequence GetDocument()
    {
        return this.canvas;
    }

    public Size GetPageSize()
    {
        return this.pageSize;
    }

    public void SetPageSize(Size mPaperSize)
    {
        this.pageSize = mPaperSize;
        this.UpdateLayout();
    }

    /// <summary>
    /// With the canvas reference in use, changes made directly to canvas.PaperSize reach pageBounds
    /// and viewBounds only when UpdateLayout next runs.
    /// </summary>
    public Size GetViewSize()
    {
        if (this.useCanvasReference)
        {
            return this.canvas.PaperSize;
        }
        else
        {
            return this.referenceSize;
        }
    }

    public void SetViewSize(Size mRefSize)
    {
        if (this.useCanvasReference)
        {
            this.canvas.PaperSize = mRefSize;
        }
        else
        {
            this.referenceSize = mRefSize;
        }

        this.UpdateLayout();
    }

    public PointF GetOrigin()
    {
        return this.origin;
    }

    public void SetOrigin(PointF mOffset)
    {
        this.origin = mOffset;
        this.UpdateLayout();
    }

    public float GetZoom()
    {
        return this.zoom;
    }

    public void SetZoom(float mRate)
    {
        this.zoom = this.ClampZoom(mRate);
        this.UpdateLayout();
    }

    /// <summary>
    /// The upper limit is project.GridWidth and the lower the reciprocal of project.GridHeight;
    /// with both at 8, a request of 20 becomes 8 and 0.05 becomes 0.125.
    /// </summary>
    private float ClampZoom(float mRate)
    {
        float mMaxRate = this.project.GridWidth;
        float mMinRate = 1f / this.project.GridHeight;
        if (mRate > mMaxRate)
        {
            return mMaxRate;
        }
        else if (mRate < mMinRate)
        {
            return mMinRate;
        }

        return mRate;
    }

    internal void UpdateLayout()
    {
        // 参照サイズを作成
        var llRefSize = this.GetViewSize();

        var mRefRect = new RectangleF(
            -(float)llRefSize.Width / 2f,
            -(float)llRefSize.Height / 2f,
            llRefSize.Width,
            llRefSize.Height);
        this.pageBounds = mRefRect;

        // 尺度矩形を作成 (尺度有効サイズ、OriginとRateにより作成)
        var mRateSize = new SizeF(
            (this.GetViewSize().Width * this.zoomMargin / this.GetZoom()),
            (this.GetViewSize().Height * this.zoomMargin / this.GetZoom()));

        // まずサイズを調整
        if (this.GetPageSize().Width / mRateSize.Width < this.GetPageSize().Height / mRateSize.Height)
        {
            // Width is the tighter fit, so the scaled width is kept and the height grows to the
            // page's aspect. With reference 841 by 594, margin 1.01, zoom 1 and page 800 by 600,
            // the size is 849.41 by 599.94 and the ratios are 0.942 and 1.000. Height therefore
            // becomes 637.06 and fitScale 1.0618.
            mRateSize.Height = this.GetPageSize().Height * mRateSize.Width / this.GetPageSize().Width;
            this.fitScale = mRateSize.Width / this.GetPageSize().Width;
        }
        else
        {
            // Otherwise height is kept and width grows, so the whole scaled reference stays
            // visible. A zero page width or height makes these float divisions give infinity or
            // NaN rather than throw.
            mRateSize.Width = this.GetPageSize().Width * mRateSize.Height / this.GetPageSize().Height;
            this.fitScale = mRateSize.Height / this.GetPageSize().Height;
        }

        // 次にオフセットを設定
        var mRateRectPoint = new PointF(
            -(float)(mRateSize.Width / 2) + this.origin.X,
            -(float)(mRateSize.Height / 2) + this.origin.Y);
        // The view rectangle is centered on origin; in the example above it starts at (-424.71,
        // -318.53).
        this.viewBounds = new RectangleF(mRateRectPoint, mRateSize);
    }

    public void ResetView()
    {
        // Sets zoom directly, so 1 is not passed through ClampZoom.
        this.zoom = 1f;
        this.origin.X = 0;
        this.origin.Y = 0;
        this.UpdateLayout();
    }

    public RectangleF GetPageBounds()
    {
        return this.pageBounds;
    }

    public RectangleF GetViewBounds()
    {
        return this.viewBounds;
    }

    public float GetFitScale()
    {
        return this.fitScale;
    }

    /// <summary>
    /// Flips Y with the page height because window rows grow downward, scales by fitScale, then
    /// offsets by the view rectangle's corner. In the example, pixel (400, 300) maps to about (0,
    /// 0) and (0, 600) to the corner (-424.71, -318.53).
    /// </summary>
    public PointF ViewPointToDocument(Point point)
    {
        var mPF = (PointF)point;
        mPF.X *= this.fitScale;
        mPF.X += this.viewBounds.X;
        mPF.Y = this.GetPageSize().Height - mPF.Y;
        mPF.Y *= this.fitScale;
        mPF.Y += this.viewBounds.Y;

        return mPF;
    }

    /// <summary>
    /// Applies the same flip, scale and offset as ViewPointToDocument, to a floating point input.
    /// </summary>
    public PointF DocumentPointToView(PointF mPF)
    {
        mPF.X *= this.fitScale;
        mPF.X += this.viewBounds.X;
        mPF.Y = this.GetPageSize().Height - mPF.Y;
        mPF.Y *= this.fitScale;
        mPF.Y += this.viewBounds.Y;

        return mPF;
    }

    /// <summary>
    /// Inverse of ViewPointToDocument: it undoes offset and scale before the flip and rounds to the
    /// nearest pixel. Document (0, 0) returns (400, 300) in the example.
    /// </summary>
    public Point ToRoundedViewPoint(PointF mPF)
    {
        mPF.X = (mPF.X - this.viewBounds.X) / this.fitScale;
        mPF.Y = (mPF.Y - this.viewBounds.Y) / this.fitScale;
        mPF.Y = this.GetPageSize().Height - mPF.Y;

        return Point.Round(mPF);
    }

    /// <summary>
    /// Converts a delta rather than a position: it scales and negates Y but adds no offset, so (10,
    /// 10) becomes (10.62, -10.62) at fitScale 1.0618.
    /// </summary>
    public Vector2 AnchorToVector(IntPoint mC)
    {
        var c = (Vector2)mC;
        c.SetX(c.GetX() * this.fitScale);
        c.SetY(-c.GetY());
        c.SetY(c.GetY() * this.fitScale);

        return c;
    }

    /// <summary>
    /// Inverse of AnchorToVector, rounding to integers.
    /// </summary>
    public IntPoint VectorToAnchor(Vector2 mCoord)
    {
        // 座標変換 (引数に平行移動は含まれていない)
        mCoord.SetX(mCoord.GetX() / this.fitScale);
        mCoord.SetY(mCoord.GetY() / this.fitScale);
        mCoord.SetY(-mCoord.GetY());

        return IntPoint.FromPointRound(mCoord);
    }

    /// <summary>
    /// Sizes are only scaled; no flip or offset applies.
    /// </summary>
    public SizeF ToScaledSizeF(Size mSize)
    {
        var mPF = (SizeF)mSize;
        mPF.Width *= this.fitScale;
        mPF.Height *= this.fitScale;

        return mPF;
    }

    /// <summary>
    /// Divides by fitScale and rounds, undoing ToScaledSizeF.
    /// </summary>
    public Size ToUnscaledSize(SizeF mSize)
    {
        mSize.Width = mSize.Width / this.fitScale;
        mSize.Height = mSize.Height / this.fitScale;

        return Size.Round(mSize);
    }

    /// <summary>
    /// Window rectangles are anchored at their top edge, so after the Y flip the height is
    /// subtracted to make Y the document rectangle's bottom edge. A 100 by 50 rectangle at (0, 0)
    /// on a 600 pixel page gets Y 550 before scaling.
    /// </summary>
    public RectangleF RectangleToDocument(Rectangle rect)
    {
        var rectF = (RectangleF)rect;
        rectF.X *= this.fitScale;
        rectF.X += this.viewBounds.X;
        rectF.Y = this.GetPageSize().Height - rectF.Y;
        rectF.Y -= rectF.Height;
        rectF.Y *= this.fitScale;
        rectF.Y += this.viewBounds.Y;
        rectF.Width *= this.fitScale;
        rectF.Height *= this.fitScale;

        return rectF;
    }

    /// <summary>
    /// Width and height are unscaled first because the Y steps below add the pixel height back
    /// before flipping.
    /// </summary>
    public Rectangle RectangleToRoundedView(RectangleF rectF)
    {
        rectF.Width /= this.fitScale;
        rectF.Height /= this.fitScale;
        rectF.X = (rectF.X - this.viewBounds.X) / this.fitScale;
        rectF.Y = (rectF.Y - this.viewBounds.Y) / this.fitScale;
        rectF.Y += rectF.Height;
        rectF.Y = this.GetPageSize().Height - rectF.Y;

        return Rectangle.Round(rectF);
    }

    /// <summary>
    /// Results are not wrapped into 0 to 360: 30 gives 330 and 400 gives -40.
    /// </summary>
    public float NormalizeAngleReverse(float fD)
    {
        var fRet = 360f;
        fRet -= fD;

        return fRet;
    }

    /// <summary>
    /// Also subtracts the offset, so 30 with offset 90 gives 240; negative results are kept.
    /// </summary>
    public float AngleAfterSweep(float fD, float dOffset)
    {
        var fRet = 360f;
        fRet -= fD;
        fRet -= dOffset;

        return fRet;
    }

    /// <summary>
    /// Same arithmetic as NormalizeAngleReverse.
    /// </summary>
    public float MirrorAngle(float fD)
    {
        var fRet = 360f;
        fRet -= fD;

        return fRet;
    }

    /// <summary>
    /// Same arithmetic as AngleAfterSweep.
    /// </summary>
    public float AngleAfterTurn(float fD, float dOffset)
    {
        var fRet = 360f;
        fRet -= fD;
        fRet -= dOffset;

        return fRet;
    }

    /// <summary>
    /// Goes through SetZoom, so the product is clamped and the layout rebuilt.
    /// </summary>
    public void MultiplyZoom(float fRate)
    {
        var fTarget = this.GetZoom();
        fTarget *= fRate;
        this.SetZoom(fTarget);
    }

    /// <summary>
    /// The delta passes through AnchorToVector, so it is scaled and its Y sign flipped before being
    /// added to origin.
    /// </summary>
    public void ShiftOrigin(IntPoint mDelta)
    {
        var mPF = this.GetOrigin();
        var mC = this.AnchorToVector(mDelta);
        mPF.X += mC.GetX();
        mPF.Y += mC.GetY();

        this.SetOrigin(mPF);
    }

    /// <summary>
    /// Turns the start-to-end direction into the nearest multiple of 15 degrees and returns the
    /// point at that heading from start. The length is the original distance when count or unit is
    /// 0, otherwise count times unit. From (0, 0) to (10, 3) the angle 16.7 becomes step 1, so with
    /// count 0 the result is about (10.09, 2.70).
    /// </summary>
    public static PointF SnapEndpoint(PointF mPFSt, PointF mPFEn, int count, float unit)
    {
        // Coinciding points have no direction, so any fixed length is laid along +X.
        if (mPFSt == mPFEn)
        {
            if (count != 0 && unit != 0)
            {
                return new PointF(mPFSt.X + count * unit, mPFSt.Y);
            }
            else
            {
                return mPFSt;
            }
        }

        double dTheta = Math.Atan2(mPFEn.Y - mPFSt.Y, mPFEn.X - mPFSt.X) * 180 / Math.PI;
        if (dTheta < 0)
        {
            dTheta += 360;
        }

        // Adding half a step before truncating rounds to the nearest step; angles in [0, 360) give
        // steps 0 to 24, where 24 is 360 and is handled like 0.
        dTheta += 7.5;
        dTheta /= 15;
        int num = (int)dTheta;

        double d;
        if (count == 0 || unit == 0)
        {
            d = (mPFSt.X - mPFEn.X) * (mPFSt.X - mPFEn.X) + (mPFSt.Y - mPFEn.Y) * (mPFSt.Y - mPFEn.Y);
            d = Math.Sqrt(d);
        }
        else
        {
            d = (double)count * (double)unit;
        }

        PointF mPFCtrl;

        // Axis steps use exact offsets so the result carries no cosine or sine rounding error.
        if (num == 0 || num == 24)
        {
            mPFCtrl = new PointF(mPFSt.X + (float)d, mPFSt.Y);
        }
        else if (num == 6)
        {
            mPFCtrl = new PointF(mPFSt.X, mPFSt.Y + (float)d);
        }
        else if (num == 12)
        {
            mPFCtrl = new PointF(mPFSt.X - (float)d, mPFSt.Y);
        }
        else if (num == 18)
        {
            mPFCtrl = new PointF(mPFSt.X, mPFSt.Y - (float)d);
        }
        else
        {
            dTheta = num * 15 * Math.PI / 180;
            mPFCtrl = new PointF(mPFSt.X + (float)(d * Math.Cos(dTheta)), mPFSt.Y + (float)(d * Math.Sin(dTheta)));
        }

        return mPFCtrl;
    }

    /// <summary>
    /// Places the point count times unit from start in the direction of end, ignoring how far away
    /// end is; a negative count goes backward. With end toward +X, count 3 and unit 2, start (0, 0)
    /// gives (6, 0).
    /// </summary>
    public static PointF ProjectPoint(PointF mPFSt, PointF mPFEn, int count, float unit)
    {
        // A zero unit returns start, since the inner test then fails.
        if (mPFSt == mPFEn || unit == 0)
        {
            if (count != 0 && unit != 0)
            {
                return new PointF(mPFSt.X + count * unit, mPFSt.Y);
            }
            else
            {
                return mPFSt;
            }
        }

        double dTheta = Math.Atan2(mPFEn.Y - mPFSt.Y, mPFEn.X - mPFSt.X);

        return new PointF(mPFSt.X + (float)(count * Math.Cos(dTheta) * unit),
            mPFSt.Y + (float)(count * Math.Sin(dTheta) * unit));
    }

    /// <summary>
    /// Snapped results can equal 360, as angles from 352.5 up round to step 24.
    /// </summary>
    public float GetAngleDegrees(PointF mPFDistCtrl, Point viewPoint, bool mReqSnap)
    {
        // Only viewPoint is converted; the control point must already be in document coordinates.
        PointF mPF = this.ViewPointToDocument(viewPoint);

        // 変化なしの場合は何も行わない
        if (mPFDistCtrl == mPF)
        {
            return 0f;
        }

        // 角度計算 
        double dTheta = Math.Atan2(mPF.Y - mPFDistCtrl.Y, mPF.X - mPFDistCtrl.X) * 180 / Math.PI;
        if (dTheta < 0)
        {
            dTheta += 360;
        }

        // 15度スナップ
        if (mReqSnap)
        {
            dTheta += 7.5;
            dTheta /= 15;
            int num = (int)dTheta;
            dTheta = num * 15;
        }

        return (float)dTheta;
    }

    /// <summary>
    /// Intersects the lines through two segments. It returns NaN in both coordinates when either
    /// segment has almost no length or the segments are parallel but apart, and (NaN, 0) when they
    /// are collinear. Otherwise it returns the crossing and sets each position to 0 at that
    /// segment's start, 2 at its end and 1 elsewhere. Angle is set to the degrees between
    /// start1-to-crossing and end2-to-crossing.
    /// </summary>
    public static PointF IntersectSegments(PointF start1, PointF end1, PointF start2, PointF end2, out int position1, out int position2, out float angle)
    {
        position1 = 0;
        position2 = 0;
        angle = 0;

        // 点列が点
        if (FloatComparer.AlmostEqual(start1.X, end1.X) && FloatComparer.AlmostEqual(start1.Y, end1.Y))
        {
            return new PointF(float.NaN, float.NaN);
        }

        if (FloatComparer.AlmostEqual(start2.X, end2.X) && FloatComparer.AlmostEqual(start2.Y, end2.Y))
        {
            return new PointF(float.NaN, float.NaN);
        }

        var dir1 = new PointF(end1.X - start1.X, end1.Y - start1.Y);
        var dir2 = new PointF(end2.X - start2.X, end2.Y - start2.Y);
        var startDiff = new PointF(start2.X - start1.X, start2.Y - start1.Y);

        // 点列が線
        if (FloatComparer.AlmostEqual(dir2.X * dir1.Y, dir2.Y * dir1.X))
        {
            // A near-zero cross product of the directions means parallel; this second check, on
            // the start offset, tells collinear from apart.
            if (FloatComparer.AlmostEqual(dir2.X * startDiff.Y, dir2.Y * startDiff.X))
            {
                int minIndex;
                int maxIndex;
                PointF[] points;
                minIndex = 0;
                maxIndex = 0;
                points = new PointF[4];
                points[0] = start1;
                points[1] = end1;
                points[2] = start2;
                points[3] = end2;
                // For collinear input the positions become indices into these four endpoints:
                // start1, end1, start2, end2.
                PointF[] candidates = points;

                // Vertical segments are ordered by Y since their X values match; otherwise X
                // orders the points. Strict comparisons keep the earliest index on ties.
                if (FloatComparer.AlmostEqual(start1.X, end1.X)) // 垂直方向の判定
                {
                    for (int i = 1; i < candidates.Length; i++)
                    {
                        if (candidates[i].Y < candidates[minIndex].Y)
                        {
                            minIndex = i;
                        }

                        if (candidates[i].Y > candidates[maxIndex].Y)
                        {
                            maxIndex = i;
                        }
                    }

                    // 符号を設定
                    bool ascending = start1.Y < end1.Y;
                    // position1 takes the extreme on start1's side, so the pair follows segment
                    // 1's direction.
                    if (ascending)
                    {
                        position1 = minIndex;
                        position2 = maxIndex;
                    }
                    else
                    {
                        position1 = maxIndex;
                        position2 = minIndex;
                    }
                }
                else // 水平方向の判定
                {
                    for (int j = 1; j < candidates.Length; j++)
                    {
                        if (candidates[j].X < candidates[minIndex].X)
                        {
                            minIndex = j;
                        }

                        if (candidates[j].X > candidates[maxIndex].X)
                        {
                            maxIndex = j;
                        }
                    }

                    // 符号を設定
                    bool ascending = start1.X < end1.X;
                    // Same rule along X; for (0,0)-(10,0) and (5,0)-(15,0) this gives position1 0
                    // and position2 3.
                    if (ascending)
                    {
                        position1 = minIndex;
                        position2 = maxIndex;
                    }
                    else
                    {
                        position1 = maxIndex;
                        position2 = minIndex;
                    }
                }

                // The 0 in Y is what separates this collinear result from the NaN, NaN of parallel
                // segments that are apart.
                return new PointF(float.NaN, 0);
            }
            else
            {
                return new PointF(float.NaN, float.NaN);
            }
        }

        // 点列が線分でかつ平行じゃない

        float denominator = dir2.X * dir1.Y - dir2.Y * dir1.X;
        float numerator = dir2.X * startDiff.Y - dir2.Y * startDiff.X;
        // t is the parameter along segment 1, taken from two cross products, and is not clamped,
        // so the crossing can lie beyond either segment. For (0,0)-(10,0) and (5,-5)-(5,5),
        // denominator -100 and numerator -50 give t 0.5 and crossing (5, 0).
        float t = numerator / denominator;

        // 交点を求める
        PointF scaledDir = dir1;
        scaledDir.X *= t;
        scaledDir.Y *= t;

        PointF crossPoint = scaledDir;
        crossPoint.X += start1.X;
        crossPoint.Y += start1.Y;

        var fromEnd1 = new PointF(crossPoint.X - end1.X, crossPoint.Y - end1.Y);
        float dotEnd1, dotEnd2;

        // 内積の計算により、交点が線分の内側にあるか否かを判定
        float dotStart1 = dir1.X * scaledDir.X + dir1.Y * scaledDir.Y;
        // dotStart1 is t times the squared length of dir1, so it is near zero when the crossing is
        // at start1; dotEnd1 is near zero at end1. Signs are not checked, so 1 also covers
        // crossings beyond either end.
        if (FloatComparer.AlmostEqual(dotStart1, 0))
        {
            position1 = 0;
        }
        else
        {
            dotEnd1 = -dir1.X * fromEnd1.X + -dir1.Y * fromEnd1.Y;
            if (FloatComparer.AlmostEqual(dotEnd1, 0))
            {
                position1 = 2;
            }
            else
            {
                position1 = 1;
            }
        }

        var fromStart2 = new PointF(crossPoint.X - start2.X, crossPoint.Y - start2.Y);
        var fromEnd2 = new PointF(crossPoint.X - end2.X, crossPoint.Y - end2.Y);

        float dotStart2 = dir2.X * fromStart2.X + dir2.Y * fromStart2.Y;
        // Same test for segment 2; in the example both dot products are 50, so both positions are
        // 1.
        if (FloatComparer.AlmostEqual(dotStart2, 0))
        {
            position2 = 0;
        }
        else
        {
            dotEnd2 = -dir2.X * fromEnd2.X + -dir2.Y * fromEnd2.Y;
            if (FloatComparer.AlmostEqual(dotEnd2, 0))
            {
                position2 = 2;
            }
            else
            {
                position2 = 1;
            }
        }

        // 内積から交角を求める
        angle = (float)(Math.Acos(
            (scaledDir.X * fromEnd2.X + scaledDir.Y * fromEnd2.Y) / Math.Sqrt((scaledDir.X * scaledDir.X + scaledDir.Y * scaledDir.Y) * (fromEnd2.X * fromEnd2.X + fromEnd2.Y * fromEnd2.Y))
            ) * 180 / Math.PI);

        // Angle is the arccosine of the normalised dot product, 0 to 180 degrees; in the example
        // (5, 0) and (0, -5) are perpendicular, giving 90. A crossing at start1 or end2 makes one
        // vector zero and angle NaN.
        return crossPoint;
    }
}
