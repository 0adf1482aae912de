/*
 * Represents a straight drawing shape made of a committed start/end pair plus a separate working
 * pair used while it is moved or edited. OnEditingChanged creates the working pair from the
 * committed points, the GetMoved and SetMoved accessors and Render write into it, and CommitEdit
 * copies it back. Most geometry methods read the working pair while IsEditing reports true and the
 * committed pair otherwise. Hit distances are kept squared, so no square root is needed when
 * comparing them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

#region Line class
/// <summary>
/// 直線
/// </summary>
internal sealed class LineShape : ReferenceSlot, IHitTarget
{
    /// <summary>
    /// Null only when the internal constructor is called with unit false; Attach, MeasureHit,
    /// Intersects and TrySnap then do nothing.
    /// </summary>
    private PenSpec m_pen;
    /// <summary>
    /// Committed endpoints; the getters fall back to (0,0) while this is null, and the setters
    /// create it on demand.
    /// </summary>
    private PointPair m_start;
    /// <summary>
    /// Working copy of the endpoints plus an optional bend point, present during an edit or after
    /// Render; it is discarded when editing is switched off.
    /// </summary>
    private PointPair m_yakuValue;

    /// <summary>
    /// Decides which display mode renders the line while the edit mode is FullSize; SetMode resets
    /// it to Default whenever another edit mode is set.
    /// </summary>
    public HandleMode PointMode = HandleMode.Default;

    /// <summary>
    /// With unit false nothing is allocated, so the pen stays null and the shape is skipped by
    /// drawing, hit and snap logic.
    /// </summary>
    internal LineShape(bool unit = true) : base()
    {
        if (unit)
        {
            m_pen = new PenSpec();
            m_yakuValue = null;
            m_start = new PointPair();
        }
    }
    /// <summary>
    /// クラスを初期化します。
    /// </summary>
    /// <param name="color"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public LineShape(Color color, PointF start, PointF end) : base()
    {
        m_pen = new PenSpec(color);
        m_yakuValue = null;
        m_start = new PointPair(start, end);
    }
    /// <summary>
    /// クラスを初期化します。
    /// </summary>
    /// <param name="color"></param>
    /// <param name="thickness"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public LineShape(Color color, float thickness, PointF start, PointF end) : base()
    {
        m_pen = new PenSpec(color, thickness);
        m_yakuValue = null;
        m_start = new PointPair(start, end);
    }
    /// <summary>
    /// クラスを初期化します。
    /// </summary>
    /// <param name="pen"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public LineShape(PenSpec pen, PointF start, PointF end) : base()
    {
        m_pen = new PenSpec(pen);
        m_yakuValue = null;
        m_start = new PointPair(start, end);
    }

    public override string ToString()
    {
        return "Line";
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ShapeKind GetKind()
    {
        return ShapeKind.Line;
    }
    protected override void ReleaseResources()
    {
        base.ReleaseResources();
        return;
    }
    /// <summary>
    /// 線のペンを取得
    /// </summary>
    /// <returns></returns>
    public PenSpec GetPen()
    {
        return m_pen;
    }
    /// <summary>
    /// 始点を取得
    /// </summary>
    /// <returns>X, Y を float 型で含む点構造体</returns>
    public PointF GetStartPoint()
    {
        if (m_start == null)
        {
            return new PointF();
        }
        return m_start.StartPoint;
    }
    /// <summary>
    /// 始点を設定
    /// </summary>
    /// <param name="value">点</param>
    public void SetStartPoint(PointF value)
    {
        if (m_start == null)
        {
            m_start = new PointPair();
        }
        m_start.StartPoint = value;
    }
    /// <summary>
    /// 終点を取得
    /// </summary>
    /// <returns>X, Y を float 型で含む点構造体</returns>
    public PointF GetEndPoint()
    {
        if (m_start == null)
        {
            return new PointF();
        }
        return m_start.EndPoint;
    }
    /// <summary>
    /// 終点を設定
    /// </summary>
    /// <param name="value">点</param>
    public void SetEndPoint(PointF value)
    {
        if (m_start == null)
        {
            m_start = new PointPair();
        }
        m_start.EndPoint = value;
    }
    /// <summary>
    /// 移動後の始点を返す
    /// </summary>
    /// <returns>点</returns>
    public PointF GetMovedStart()
    {
        // Each moved accessor switches editing on first and then dereferences the working pair
        // without a null check, so OnEditingChanged(true) or Render must already have created it.
        SetEditing(true);
        return m_yakuValue.StartPoint;
    }
    /// <summary>
    /// 移動後の始点を記録します
    /// </summary>
    /// <param name="value">X, Y を float 型で含む PointF 型の値</param>
    public void SetMovedStart(PointF value)
    {
        SetEditing(true);
        m_yakuValue.StartPoint = value;
    }
    /// <summary>
    /// 移動後の終点を返す
    /// </summary>
    /// <returns></returns>
    public PointF GetMovedEnd()
    {
        SetEditing(true);
        return m_yakuValue.EndPoint;
    }
    /// <summary>
    /// 移動後の終点を記録します
    /// </summary>
    /// <param name="value">X, Y を float 型で含む PointF 型の値</param>
    public void SetMovedEnd(PointF value)
    {
        SetEditing(true);
        m_yakuValue.EndPoint = value;
    }
    /// <summary>
    /// 移動後の中間点を取得
    /// </summary>
    /// <returns></returns>
    public PointF? GetMovedBend()
    {
        // The bend is null unless SetMovedBend stored one; a non-null bend makes Attach draw a
        // two-segment polyline.
        SetEditing(true);
        return m_yakuValue.BendPoint;
    }
    /// <summary>
    /// 移動後の中間点を設定
    /// </summary>
    /// <param name="value"></param>
    public void SetMovedBend(PointF? value)
    {
        SetEditing(true);
        m_yakuValue.BendPoint = value;
    }
    /// <summary>
    /// Turning editing on seeds the working pair from the committed points only if none exists, so
    /// points already placed by Render are kept; turning it off drops the pair without committing
    /// it.
    /// </summary>
    protected override void OnEditingChanged(bool bApply)
    {
        if (bApply)
        {
            if (m_yakuValue == null)
            {
                m_yakuValue = new PointPair(GetStartPoint(), GetEndPoint());
                return;
            }
        }
        else
        {
            m_yakuValue = null;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override Bounds2 GetEditMode()
    {
        return base.GetEditMode();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetMode(Bounds2 value)
    {
        base.SetMode(value);
        // Outside FullSize, PointMode has no effect on Attach; resetting it means that re-entering
        // FullSize starts from Default.
        if (base.GetEditMode() != Bounds2.FullSize)
        {
            PointMode = HandleMode.Default;
        }
    }
    /// <summary>
    /// Index 0 is the start and 1 the end; any other index yields a point whose coordinates are
    /// both NaN.
    /// </summary>
    public PointF GetPointLocation(int _ptIndex)
    {
        switch (_ptIndex)
        {
        case 0: return GetStartPoint();
        case 1: return GetEndPoint();
        }
        return new PointF(Single.NaN, Single.NaN);
    }
    public bool HasCorner(int _ptIndex)
    {
        return false;
    }
    /// <summary>
    /// drawingObjを描画します。
    /// </summary>
    /// <param name="g"></param>
    /// <param name="docMarginNode"></param>
    /// <param name="mode">表示画面モード</param>
    /// <param name="pos">レイアウト座標</param>
    public override void Attach(Canvas g, IRefreshable docMarginNode, DrawMode2 mode, Vector2 pos)
    {
        // In FullSize edit mode each PointMode value allows only one kind of display: Hin draws
        // only when PointMode is None, and every other display mode draws only when it is Default.
        if (base.GetEditMode() == Bounds2.FullSize)
        {
            if (mode == DrawMode2.Hin)
            {
                if (PointMode != HandleMode.None)
                {
                    return;
                }
            }
            else
            {
                if (PointMode != HandleMode.Default)
                {
                    return;
                }
            }
        }

        if (!((ISelectable)this).IsVisible())
        {
            return;
        }
        if (m_pen == null)
        {
            return;
        }

        StyleConfig drawingInfo = docMarginNode.Style;
        PenSpec     pen;

        // [Mode] ペンの作成と座標値のセット
        switch (mode)
        {
        // Display modes not listed below draw nothing.
        default:
            return;
        case DrawMode2.Edit:
        case DrawMode2.Show:
        case DrawMode2.Thumbnail:
        case DrawMode2.Preview:
        case DrawMode2.Printer:
            pen   = m_pen;
            break;
        // Blueprint builds a separate PenSpec from the line's pen and recolors that one, so m_pen
        // itself keeps its color.
        case DrawMode2.Blueprint:
            pen   = new PenSpec(m_pen);
            pen.Color = drawingInfo.HighlightColor;
            break;
        // Ryo and Hin ignore the line's own pen and take color and width from the primary or the
        // secondary style.
        case DrawMode2.Ryo:
            pen   = new PenSpec(drawingInfo.PrimaryStyle.FillColor, (float)drawingInfo.PrimaryStyle.cel());
            break;
        case DrawMode2.Hin:
            pen   = new PenSpec(drawingInfo.SecondaryStyle.FillColor, (float)drawingInfo.SecondaryStyle.cel());
            break;
        }

        PointF sp, ep;
        PointF? bend;
        // Working points and the bend are drawn while editing, except in DrawingPlanning edit
        // mode, where only Hin uses them; in every other case the committed points are drawn and
        // any bend is ignored.
        if (((ISelectable)this).IsEditing() &&
            (base.GetEditMode() != Bounds2.DrawingPlanning || mode == DrawMode2.Hin))
        {
            sp    = GetMovedStart();
            ep    = GetMovedEnd();
            bend  = GetMovedBend();
        }
        else
        {
            sp    = GetStartPoint();
            ep    = GetEndPoint();
            bend  = null;
        }

        // Points are kept in layout coordinates and shifted by pos only for drawing; sp and ep are
        // PointF struct copies, so the stored points are not changed.
        sp.X += pos.GetX();
        sp.Y += pos.GetY();
        ep.X += pos.GetX();
        ep.Y += pos.GetY();
        // [Mode] と座標値から描画
        if (bend.HasValue)
        {
            PointF[] points = new PointF[3];
            points[0] = sp;
            // The bend is offset on its own because it is read from the nullable, not from sp or
            // ep.
            points[1] = new PointF(bend.Value.X + pos.GetX(), bend.Value.Y + pos.GetY());
            points[2] = ep;
            g.DrawPolyline(pen, points, false);
            return;
        }
        g.DrawLine(pen, sp, ep);
    }
    /// <summary>
    /// 【ダミー】 常に -1 を戻します。
    /// </summary>
    /// <returns></returns>
    [System.Runtime.CompilerServices.SpecialName]
    public int GetEditControlId()
    {
        return -1;
    }
    /// <summary>
    /// 【ダミー】 何もしない。
    /// </summary>
    /// <param name="_editCtrlID"></param>
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEditControlId(int _editCtrlID)
    {
    }
    /// <summary>
    /// 【ダミー】 常に -1 を戻します。
    /// </summary>
    /// <returns></returns>
    public int Priority
    {
        get { return -1; }
        // 【ダミー】 何もしない。
        set { }
    }
    private float InnerProduct(PointF A, PointF B)
    {
        return A.X * B.X + A.Y * B.Y;
    }
    private float OuterProduct(PointF A, PointF B)
    {
        return A.X * B.Y - A.Y * B.X;
    }
    private float norm(PointF A)
    {
        return (float)(Math.Sqrt(Math.Pow((double)A.X, 2) + Math.Pow((double)A.Y, 2)));
    }
    /// <summary>
    /// Returns A minus B; TrySnap passes the result to norm to get the Euclidean distance between
    /// the two points.
    /// </summary>
    private PointF mP(PointF A, PointF B)
    {
        return new PointF(A.X - B.X, A.Y - B.Y);
    }
    public override bool HitTest(Graphics g, IRefreshable docMarginNode, System.Drawing.Point fmPoint, System.Drawing.PointF layoutPoint, float thickness)
    {
        // Both distances start at float.MaxValue, so the first real measurement always replaces
        // them.
        HitInfo distance = new HitInfo();
        distance.PointDistance = Single.MaxValue;
        distance.SegmentDistance = Single.MaxValue;
        MeasureHit(g, docMarginNode, fmPoint, layoutPoint, ref distance);

        // Squared because MeasureHit reports squared distances; for example, thickness 3 becomes
        // 9, so a point 2 units from an endpoint (squared 4) counts as a hit.
        thickness *= thickness;

        return distance.PointDistance < thickness || distance.SegmentDistance < thickness;
    }
    /// <summary>
    /// Updates hit only where this line is closer than what it already holds, so one HitInfo can be
    /// passed through several shapes to find the nearest. PointIndex names the nearer endpoint (0
    /// start, 1 end), and SegmentIndex is always 0 for this single segment.
    /// </summary>
    public void MeasureHit(Graphics g, IRefreshable docMarginNode, System.Drawing.Point fmPoint, System.Drawing.PointF layoutPoint, ref HitInfo hit)
    {
        if (!((ISelectable)this).IsVisible())
        { // 視認しない
            return;
        }

        if (m_pen == null)
        {
            return;
        }

        PointF sp, ep;

        if (((ISelectable)this).IsEditing())
        {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        }
        else
        {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }

        // x and y hold the start point minus the layout point; they are reused below in the
        // projection onto the segment.
        float x = sp.X - layoutPoint.X;
        float y = sp.Y - layoutPoint.Y;
        float distance2 = x * x + y * y;
        if (distance2 < hit.PointDistance)
        {
            hit.PointDistance = distance2;
            hit.PointIndex = 0;
        }
        if (distance2 < hit.SegmentDistance)
        {
            hit.SegmentDistance = distance2;
            hit.SegmentIndex = 0;
        }
        if (FloatComparer.AlmostEqual(distance2, 0.0f))
        { // 最小点なので始点と終点の距離計算する必要なし
            return;
        }
        float ex = ep.X - layoutPoint.X;
        float ey = ep.Y - layoutPoint.Y;
        distance2 = ex * ex + ey * ey;
        if (distance2 < hit.PointDistance)
        {
            hit.PointDistance = distance2;
            hit.PointIndex = 1;
        }
        if (distance2 < hit.SegmentDistance)
        {
            hit.SegmentDistance = distance2;
            hit.SegmentIndex = 0;
        }
        if (FloatComparer.AlmostEqual(distance2, 0.0f))
        { // 最小点なので始点と終点の距離計算する必要なし
            return;
        }
        float altitude2 = (ep.X - sp.X) * (ep.X - sp.X) + (ep.Y - sp.Y) * (ep.Y - sp.Y);
        if (!FloatComparer.AlmostEqual(altitude2, 0.0f))
        { // 始点と終点が完全に一致してたら何もしない。
            float altitude = (ep.X - sp.X) * x + (ep.Y - sp.Y) * y;
            float t = -(altitude / altitude2);            // t には 点 p から線分 pn に下ろした垂線の足を表す係数(内分比)
            // Only a foot strictly inside the segment is used, because a t at or beyond 0 or 1 is
            // already covered by the endpoint distances. For example, start (0,0), end (10,0) and
            // point (4,3) give altitude -40, altitude2 100, t 0.4 and foot (4,0), with squared
            // distance 9 against 25 and 45 at the endpoints.
            if (0.0f < t && t < 1.0f)
            {
                float p_x = t * (ep.X - sp.X) + sp.X;     // p_x は 垂線の足の x 座標
                float p_y = t * (ep.Y - sp.Y) + sp.Y;     // p_y は 垂線の足の y 座標
                x = p_x - layoutPoint.X;
                y = p_y - layoutPoint.Y;
                distance2 = x * x + y * y;
                if (distance2 < hit.SegmentDistance)
                {
                    hit.SegmentDistance = distance2;
                    hit.SegmentIndex = 0;
                }
            }
        }
    }
    /// <summary>
    /// Separating-axis test on one axis: the offset between the two centers is projected onto axis
    /// and compared with the sum of both shapes' projected half-extents. Nothing is normalized:
    /// every term is scaled by the axis length, which is why the axis's own half-extent appears as
    /// its squared length. Touching counts as overlap because the test uses &lt;=.
    /// </summary>
    private bool ProjectionsOverlap(Vector2 axis, Vector2 juncture, Vector2 any, Vector2 distance)
    {
        double axisX = axis.GetX();
        double axisY = axis.GetY();
        double axisLength = axisX * axisX + axisY * axisY;
        double sumOfFactor = Math.Abs(axisX * juncture.GetX() + axisY * juncture.GetY());
        sumOfFactor += Math.Abs(axisX * any.GetX() + axisY * any.GetY());
        double target = Math.Abs(axisX * distance.GetX() + axisY * distance.GetY());
        return target <= (axisLength + sumOfFactor);
    }
    /// <summary>
    /// ヒットチェック
    /// 矩形範囲と線が重なっているか判定
    /// </summary>
    /// <param name="g">Graphics クラスのオブジェクト</param>
    /// <param name="docMarginNode">用紙レイアウト情報</param>
    /// <param name="p1">矩形の軸その１</param>
    /// <param name="p2">矩形の軸その２</param>
    /// <param name="any">矩形の中心</param>
    /// <returns></returns>
    public override bool Intersects(Graphics g, IRefreshable docMarginNode, Vector2 p, Vector2 q, PointF pt, Vector2 p1, Vector2 p2, PointF any)
    {
        if (!((ISelectable)this).IsVisible()) { // 視認しない
            return false;
        }

        if (m_pen == null) {
            return false;
        }

        // [視認する] 座標補正して比較を行う。
        PointF sp, ep;
        if (((ISelectable)this).IsEditing()) {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        } else {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }
        // w is the pen width scaled by the view's fit scale; it becomes the half-thickness of the
        // rectangle standing in for the line.
        float w = m_pen.Width * docMarginNode.Viewport.GetFitScale();

        // axis is the half-length vector from the midpoint toward the end, and Axis is its
        // perpendicular rescaled to length w. For example, start (0,0), end (10,0) and w 2 give
        // axis (5,0), denom 2.5 and Axis (0,2).
        Vector2 axis = new Vector2((ep.X - sp.X) / 2, (ep.Y - sp.Y) / 2);
        float denom = (float)(Math.Sqrt(axis.GetX() * axis.GetX() + axis.GetY() * axis.GetY())) / w;
        Vector2 Axis = new Vector2(-(axis.GetY() / denom), axis.GetX() / denom);
        PointF mid = new PointF((sp.X + ep.X) / 2, (sp.Y + ep.Y) / 2);
        Vector2 anyAxis = new Vector2(any.X - mid.X, any.Y - mid.Y);
        // The two rectangle axes are tested first; if either one separates the shapes, the check
        // ends with false.
        if (!ProjectionsOverlap(p1, axis, Axis, anyAxis)) {     // 衝突判定その１
            return false;
        }
        if (!ProjectionsOverlap(p2, axis, Axis, anyAxis)) {    // 衝突判定その２
            return false;
        }
        // When the line is horizontal or vertical, the two line axes are not tested and the first
        // two tests decide the result.
        if (FloatComparer.AlmostEqual(axis.GetX(), 0.0f) || FloatComparer.AlmostEqual(axis.GetY(), 0.0f)) {
            return true;
        }
        return ProjectionsOverlap(axis, p1, p2, anyAxis) &&     // 衝突判定その３
                ProjectionsOverlap(Axis, p1, p2, anyAxis);      // 衝突判定その４
    }
    /// <summary>
    /// ヒット範囲選択
    /// </summary>
    /// <param name="g"></param>
    /// <param name="docMarginNode"></param>
    /// <param name="rectHit"></param>
    /// <param name="rectLine"></param>
    /// <returns></returns>
    public override bool IsInside(Graphics g, IRefreshable docMarginNode, Rectangle rectHit, RectangleF rectLine)
    {
        PointF sp, ep;
        if (((ISelectable)this).IsEditing())
        {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        }
        else
        {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }
        // The line counts as inside only when both endpoints lie in rectLine.
        return rectLine.Contains(sp) && rectLine.Contains(ep);
    }
    /// <summary>
    /// 伸縮時位置補正
    /// </summary>
    /// <param name="g"></param>
    /// <param name="docMarginNode"></param>
    /// <param name="org"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public override bool TrySnap(Graphics g, IRefreshable docMarginNode, ref PointF org, float length)
    {
        if (m_pen == null) {
            return false;
        }

        // There is no snapping in FullSize edit mode.
        if (base.GetEditMode() == Bounds2.FullSize)
        {
            return false;
        }

        PointF sp, ep;
        if (((ISelectable)this).IsEditing())
        {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        }
        else
        {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }
        // The end point is tried before the start, so when both lie within length the end wins.
        // Distances are Euclidean and inclusive; for example, length 5 snaps org (3,4) to an end
        // point at (0,0).
        PointF dif_s = mP(org, ep);
        if (norm(dif_s) <= length)                          // 線の終点を測定
        {
            org = ep;
            return true;
        }
        PointF dif_e = mP(org, sp);
        if (norm(dif_e) <= length)                          // 線の始点を測定
        {
            org = sp;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Persistence and import are not handled by this shape; each of these overrides reports false
    /// without touching its arguments.
    /// </summary>
    public override bool LoadXml(System.Xml.XmlNode objNode, StyleConfig drawingInfo, Dictionary<int, string> params_p)
    {
        return false;
    }
    public override bool SaveXml(System.Xml.XmlNode parentObjNode, StyleConfig drawingInfo, Dictionary<int, string> params_p)
    {
        return false;
    }
    public override bool ReadBinary(Stream stream, StyleConfig drawingInfo, ExportFormat bk, float thickness, int modeID)
    {
        return false;
    }
    public override bool WriteBinary(Stream stream, StyleConfig drawingInfo, ExportFormat bk, PointF auxPt, float thickness)
    {
        return false;
    }
    public override bool Import(DataModel f, Graphics g, StyleConfig bk, PointF auxPt, float thickness)
    {
        return false;
    }

    public override bool Validate(StyleConfig drawingInfo)
    {
        return true;
    }
    public override void Bind(IRefreshable docMarginNode)
    {
    }
    /// <summary>
    /// 最小点と最大点を線の端点まで広げます
    /// </summary>
    /// <param name="g"></param>
    /// <param name="docMarginNode"></param>
    /// <param name="minPt"></param>
    /// <param name="maxPt"></param>
    public override void Drag(Graphics g, IRefreshable docMarginNode, ref PointF minPt, ref PointF maxPt)
    {
        PointF sp, ep;
        if (((ISelectable)this).IsEditing())
        {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        }
        else
        {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }
        // Each coordinate of minPt and maxPt only moves outward to cover both endpoints, so
        // repeated calls over several shapes can build one shared bounding box. For example, min
        // (5,5) and max (5,5) with ends (2,8) and (6,1) become (2,1) and (6,8).
        if (minPt.X > sp.X)
        {
            minPt.X = sp.X;
        }
        if (minPt.X > ep.X)
        {
            minPt.X = ep.X;
        }
        if (minPt.Y > sp.Y)
        {
            minPt.Y = sp.Y;
        }
        if (minPt.Y > ep.Y)
        {
            minPt.Y = ep.Y;
        }

        if (maxPt.X < sp.X)
        {
            maxPt.X = sp.X;
        }
        if (maxPt.X < ep.X)
        {
            maxPt.X = ep.X;
        }
        if (maxPt.Y < sp.Y)
        {
            maxPt.Y = sp.Y;
        }
        if (maxPt.Y < ep.Y)
        {
            maxPt.Y = ep.Y;
        }
    }
    /// <summary>
    /// 常に null を返します
    /// </summary>
    /// <returns></returns>
    public override IShape Clone()
    {
        return null;
    }
    /// <summary>
    /// 常に false を返します
    /// </summary>
    /// <param name="paintInfo"></param>
    /// <returns></returns>
    public override bool CopyTo(IShape paintInfo)
    {
        return false;
    }
    /// <summary>
    /// 何もしない
    /// </summary>
    /// <param name="bbox_width"></param>
    /// <param name="bbox_height"></param>
    public override void GetSize(ref int bbox_width, ref int bbox_height)
    {
    }
    /// <summary>
    /// Maps the committed endpoints through TransformPoints, using scale 1 for portrait and the
    /// given scale otherwise. The results go into the working pair rather than the committed one,
    /// and CommitEdit later copies them over. An existing bend point is left as it is.
    /// </summary>
    public override void Render(Graphics g, IRefreshable docMarginNode, PointF orgPt, TransformMatrix paper, EditorHost.MoveMode paperOrientation, float scale, PointF pan)
    {
        PointF[] newPt = new PointF[2];
        newPt[0] = this.GetStartPoint();
        newPt[1] = this.GetEndPoint();
        if (paperOrientation == EditorHost.MoveMode.Portrait)
        {
            ISelectable.TransformPoints(newPt, orgPt, paper, 1.0f, pan);
        }
        else
        {
            ISelectable.TransformPoints(newPt, orgPt, paper, scale, pan);
        }
        if (m_yakuValue == null)
        {
            m_yakuValue = new PointPair(newPt[0], newPt[1]);
        }
        else
        {
            m_yakuValue.StartPoint = newPt[0];
            m_yakuValue.EndPoint = newPt[1];
        }
    }
    protected override void CommitEdit()
    {
        // Without a working pair there is nothing to commit. Only start and end are copied, so a
        // bend point never reaches the committed points.
        if (m_yakuValue == null)
        {
            return;
        }
        if (m_start == null)
        {
            m_start = new PointPair(m_yakuValue.StartPoint, m_yakuValue.EndPoint);
            return;
        }
        m_start.StartPoint = m_yakuValue.StartPoint;
        m_start.EndPoint = m_yakuValue.EndPoint;
    }
    /// <summary>
    /// Lineの長さを計算して数値で返します
    /// </summary>
    /// <returns></returns>
    public decimal GetLength()
    {
        // Euclidean length as a decimal; for example, (0,0) to (3,4) gives 5. The
        // double-to-decimal conversion throws OverflowException if the result is NaN or too large
        // for decimal.
        PointF sp, ep;
        if (((ISelectable)this).IsEditing())
        {
            sp = GetMovedStart();
            ep = GetMovedEnd();
        }
        else
        {
            sp = GetStartPoint();
            ep = GetEndPoint();
        }
        double x = ep.X - sp.X;
        double y = ep.Y - sp.Y;
        return (Decimal)Math.Sqrt((x * x) + (y * y));
    }

    /// <summary>
    /// Plain holder for the two endpoints and an optional bend; the parameterless constructor
    /// leaves both endpoints at (0,0) and the bend null.
    /// </summary>
    private sealed class PointPair
    {
        public PointF StartPoint;
        public PointF EndPoint;
        public PointF? BendPoint;
        public PointPair()
        {
        }
        public PointPair(PointF start, PointF end)
        {
            StartPoint = start;
            EndPoint = end;
            BendPoint = null;
        }
    }
}
#endregion
