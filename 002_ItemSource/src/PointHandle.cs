/*
 * Keeps a single square point marker with a stored position and, while editing, a separate working
 * position. The stored position in localPoint is what cloning, XML and binary I/O use. The working
 * position in targetPoint is seeded from it when editing starts, rewritten by Render after a move,
 * and copied back by CommitEdit. Drawing, hit, rectangle, snap and drag queries take the working
 * position while the editing flag is on and the stored one otherwise, then treat the marker as a
 * square whose side comes from the style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;


/// 回転中心点
internal sealed class PointHandle : AnnotationLabel {
    /// 回転中心点の状態
    private HandleState state;


    /// 参照頂点
    private PositionBox localPoint;
    /// 回転軸
    private PositionBox targetPoint;
    /// 座標系
    public HandleMode mode = HandleMode.Normal;


    /// 既定のコンストラクタ
    internal PointHandle() {
    }
    /// 引数付きコンストラクタ
    public PointHandle(StyleConfig style, ViewSettings.PathSelection selection, int index, PointF position)
        : base(style, selection, style.layout.TotalsColor, index) {

        // Goes through the setter so localPoint is allocated here; the working position stays null
        // until editing begins.
        LocalPosition(position);
    }


    /// 回転中心点が自動設定かどうか
    public override bool IsActive() {
        // Tests only the Selected bit of state, the bit SetLocked below sets and clears.
        return (state & HandleState.Selected) == HandleState.Selected;
    }
    /// 回転中心点が自動設定かどうか
    public override void SetLocked(bool value) {
        if (value) {
            state |= HandleState.Selected;
        } else {
            state &= ~HandleState.Selected;
        }
    }
    /// 回転中心点の取得中が自明かどうか
    public override bool IsLocked() {
        // Tests only the Hovered bit of state, the bit SetVisible below sets and clears.
        return (state & HandleState.Hovered) == HandleState.Hovered;
    }
    /// 回転中心点の取得中が自明かどうか
    public override void SetVisible(bool value) {
        if (value) {
            state |= HandleState.Hovered;
        } else {
            state &= ~HandleState.Hovered;
        }
    }


    /// このオブジェクトを表す文字列を返します。
    public override string ToString() {
        // Wraps the base text in a looked-up format string; GetDescription below uses the same
        // format around the style-aware base text.
        return (string.Format(StringResourceLoader.LookupString(-622449760), base.ToString()));
    }
    /// 適応位置情報付きの、このオブジェクトを表す文字列を返します。
    public override string GetDescription(StyleConfig style) {
        return (string.Format(StringResourceLoader.LookupString(-622449760), base.GetDescription(style)));
    }


    /// 参照頂点取得
    public PointF LocalPosition() {
        // 本来の参照頂点が有効であればそれを返す
        if (localPoint != null) {
            // With no box assigned yet the method falls through to PointF.Empty, so a
            // default-constructed handle reports the origin.
            return localPoint.Position;
        }

        // 参照頂点が無効であればPointF.Emptyを返す
        return PointF.Empty;
    }
    /// 参照頂点設定
    public void LocalPosition(PointF position) {
        if (localPoint == null) {
            // Allocated lazily on first write, so the default constructor used by Clone leaves it
            // null until CopyTo sets a position.
            localPoint = new PositionBox(PointF.Empty);
        }
        localPoint.Position = position;
    }
    /// 回転軸取得
    public PointF TargetPosition() {
        // 回転軸取得中フラグON
        SetEditing(true);

        // 回転軸を返す
        return targetPoint.Position;
    }
    /// 回転軸設定
    public void TargetPosition(PointF position) {
        // 回転軸取得中フラグON
        SetEditing(true);

        // 回転軸設定
        targetPoint.Position = position;
    }


    /// 回転軸の取得中フラグを設定します。
    protected override void OnEditingChanged(bool tracking) {
        // 取得中であれば、
        if (tracking) {
            // Entering edit mode seeds the working position from the stored one only if none
            // exists, so one set earlier in the same edit is kept; TargetPosition dereferences
            // targetPoint directly and so depends on this allocation.
            if (targetPoint == null) {
                targetPoint = new PositionBox(LocalPosition());
            }
        }
        // 取得中でなければ、
        else {
            // Leaving edit mode drops the working position, so any value not already copied back
            // by CommitEdit is lost.
            targetPoint = null;
        }
        base.OnEditingChanged(tracking);
    }

    #region 作成中フラグ
    /// 作成中フラグ取得
    public override Bounds2 GetEditMode() {
        return base.GetEditMode();
    }
    /// 作成中フラグ設定
    public override void SetMode(Bounds2 value) {
        base.SetMode(value);
        // Any edit mode other than Done resets mode to Normal, the value Attach needs for
        // non-moving redraws once the edit mode is Done again.
        if (base.GetEditMode() != Bounds2.Done) {
            mode = HandleMode.Normal;
        }
    }
    #endregion

    /// 次回描画時に描画の更新が必要であることを通知
    protected override void ReleaseResources() {
        base.ReleaseResources();
    }

    #region 座標成分タイプ
    /// 座標成分タイプ取得
    public override ShapeKind GetKind() {
        // Combined flags: the marker reports itself as both a point and an auxiliary shape.
        return ShapeKind.Point | ShapeKind.Auxiliary;
    }
    #endregion

    /// 多点オブジェクトかどうか
    protected override bool IsTotalLabel() {
        return true;
    }

    /// 参照点取得
    protected override PointF GetBasePoint() {
        // 回転軸がある場合
        if (((ISelectable)this).IsEditing()) {
            // While editing, the base point follows the working position, matching the choice made
            // in the hit and snap tests below.
            return TargetPosition();
        }

        return LocalPosition();
    }

    #region Helper
    /// 描画
    public override void Attach(Canvas canvas, IRefreshable target, DrawMode2 drawMode, Vector2 offset) {
        // The finally block makes base.Attach run even after every early return, so only this
        // class's square is skipped.
        try {
            // 表示レヴェルが範囲外だったり、取得中、自明フラグが立っていれば描画しない
            if (GetEditMode() == Bounds2.Done) {
                // With the edit mode Done, mode gates drawing: moving redraws show the marker only
                // when mode is None, every other redraw only when it is Normal.
                if (drawMode == DrawMode2.Moving) {
                    if (mode != HandleMode.None) {
                        return;
                    }
                } else {
                    if (mode != HandleMode.Normal) {
                        return;
                    }
                }
            }
            // Hidden or locked markers paint nothing; the same guard opens each hit, rectangle and
            // snap test below.
            if ((!((ISelectable)this).IsVisible()) || ((ISelectable)this).IsLocked()) {
                return;
            }

            StyleConfig style = target.Style;

            // 相対内部ピクセル値とブラシ取得
            float size;
            // size comes back through the out parameter and sets the square's side; the returned
            // brush survives only for the modes the switch leaves alone.
            CachedColorBrush brush = CreateBrush(style, drawMode, out size);

            // 描画モードによるブラシ選択
            switch (drawMode) {
                case DrawMode2.Highlight:
                    brush = new CachedColorBrush(style.HighlightColor);
                    break;
                case DrawMode2.Primary:
                    brush = new CachedColorBrush(style.PrimaryStyle.FillColor);
                    break;
                case DrawMode2.Moving:
                    brush = new CachedColorBrush(style.SecondaryStyle.FillColor);
                    break;
                case DrawMode2.Normal:
                case DrawMode2.Print:
                case DrawMode2.Preview:
                case DrawMode2.Export:
                case DrawMode2.Thumbnail:
                    break;
                // A drawing mode not listed above ends drawing without painting the square.
                default:
                    return;
            }

            // 描画
            PointF center;

            // 参照点取得
            if (((ISelectable)this).IsEditing()) {
                // In an InWork edit only a moving redraw uses the working position and other
                // redraws show the stored one; any other edit mode shows the working position.
                if ((GetEditMode() != Bounds2.InWork) || (drawMode == DrawMode2.Moving)) {
                    center = TargetPosition();
                } else {
                    center = LocalPosition();
                }

            } else {
                center = LocalPosition();
            }

            // 相対偏位を適用
            center.X += offset.GetX();
            center.Y += offset.GetY();

            // The square is centered on the shifted point: center (10,10) and size 6 span 7 to 13
            // on both axes.
            canvas.FillRectangle(brush, new RectangleF(center.X - size / 2f, center.Y - size / 2f, size, size));
        } finally {
            base.Attach(canvas, target, drawMode, offset);
        }
    }

    /// 点がオブジェクトに一致するか
    public override bool HitTest(Graphics graphics, IRefreshable target, Point screenPoint, PointF point, float tolerance) {
        // 表示レヴェルが範囲外だったり、取得中、自明フラグが立っていれば描画しない
        if ((!((ISelectable)this).IsVisible()) || ((ISelectable)this).IsLocked()) {
            return false;
        }

        // The side used for testing comes from GetBorderWidth, not from CreateBrush as when
        // drawing.
        float size = GetBorderWidth(target.Style);

        // 参照点取得
        PointF center;
        if (((ISelectable)this).IsEditing()) {
            center = TargetPosition();
        } else {
            center = LocalPosition();
        }

        // Accepts points in the square widened by tolerance on every side: center (10,10), size 4
        // and tolerance 1 accept x and y from 7 to 13.
        if ((center.X - size / 2f - tolerance <= point.X) && (point.X <= center.X + size / 2f + tolerance)
            &&
           (center.Y - size / 2f - tolerance <= point.Y) && (point.Y <= center.Y + size / 2f + tolerance)
            ) {

            return true;
        }

        // 基本形状比較
        return base.HitTest(graphics, target, screenPoint, point, tolerance);
    }
    /// 点がオブジェクトに一致するか
    private bool IsProjectionInside(Vector2 axis, Vector2 halfX, Vector2 halfY, Vector2 delta) {
        // Squared length of axis, which is the projection of axis onto itself and serves as the
        // other rectangle's reach along it when axis is taken as that rectangle's half-side
        // vector.
        double axisLength = (double)axis.GetX() * (double)axis.GetX() + (double)axis.GetY() * (double)axis.GetY();
        // Sum of the absolute projections of the square's two half sides, giving the square's
        // reach along axis.
        double extent = Math.Abs((double)axis.GetX() * (double)halfX.GetX() + (double)axis.GetY() * (double)halfX.GetY());
        extent += Math.Abs((double)axis.GetX() * (double)halfY.GetX() + (double)axis.GetY() * (double)halfY.GetY());

        // The test passes when the projected center gap is no larger than both reaches: axis
        // (3,0), half sides (2,0) and (0,2), delta (4,1) give 9, 6 and 12, and 12 <= 15 passes.
        double distance = Math.Abs((double)axis.GetX() * (double)delta.GetX() + (double)axis.GetY() * (double)delta.GetY());

        return distance <= axisLength + extent;
    }
    /// 四角形にオブジェクトが一致するか
    public override bool Intersects(Graphics graphics, IRefreshable target, Vector2 firstVector, Vector2 secondVector, PointF firstPoint, Vector2 firstAxis, Vector2 secondAxis, PointF secondPoint) {
        // 表示レヴェルが範囲外だったり、取得中、自明フラグが立っていれば描画しない
        if ((!((ISelectable)this).IsVisible()) || ((ISelectable)this).IsLocked()) {
            return false;
        }

        float size = GetBorderWidth(target.Style);
        // Half-side vectors of the axis-aligned square, used as its extents in IsProjectionInside.
        Vector2 halfX = new Vector2(size / 2f, 0f);
        Vector2 halfY = new Vector2(0f, size / 2f);

        // 参照点取得
        PointF center;
        if (((ISelectable)this).IsEditing()) {
            center = TargetPosition();
        } else {
            center = LocalPosition();
        }

        // getting point
        Vector2 delta = new Vector2(secondPoint.X - center.X, secondPoint.Y - center.Y);

        // secondPoint is taken as the rectangle's center; a hit needs the projections on firstAxis
        // and secondAxis both to overlap.
        if (IsProjectionInside(firstAxis, halfX, halfY, delta) && IsProjectionInside(secondAxis, halfX, halfY, delta)) {
            return true;
        }

        // 基本形状比較
        return base.Intersects(graphics, target, firstVector, secondVector, firstPoint, firstAxis, secondAxis, secondPoint);
    }
    /// 長方形にオブジェクトが一致するか
    public override bool IsInside(Graphics graphics, IRefreshable target, Rectangle screenRect, RectangleF rect) {
        // 表示レヴェルが範囲外だったり、取得中、自明フラグが立っていれば描画しない
        if ((!((ISelectable)this).IsVisible()) || ((ISelectable)this).IsLocked()) {
            return false;
        }

        float size = GetBorderWidth(target.Style);

        // 参照点取得
        PointF center;
        if (((ISelectable)this).IsEditing()) {
            center = TargetPosition();
        } else {
            center = LocalPosition();
        }

        // バウンディングボックスを求める
        RectangleF bounds = new RectangleF(center.X - size / 2f, center.Y - size / 2f, size, size);

        // 長方形がバウンディングボックスを包含しなければ false を返す
        if (!rect.Contains(bounds)) {
            // The whole square must lie inside rect; partial overlap returns false without asking
            // the base shape.
            return false;
        }

        // 基本形状比較
        return base.IsInside(graphics, target, screenRect, rect);
    }
    /// 点にスナップするか
    public override bool TrySnap(Graphics graphics, IRefreshable target, ref PointF point, float tolerance) {
        // 表示レヴェルが範囲外だったり、取得中、自明フラグが立っていれば描画しない
        if ((!((ISelectable)this).IsVisible()) || ((ISelectable)this).IsLocked()) {
            return false;
        }

        float size = GetBorderWidth(target.Style);

        // 参照点取得
        PointF center;
        if (((ISelectable)this).IsEditing()) {
            center = TargetPosition();
        } else {
            center = LocalPosition();
        }

        // Same tolerance window as HitTest.
        if ((center.X - size / 2f - tolerance <= point.X) && (point.X <= center.X + size / 2f + tolerance)
            &&
           (center.Y - size / 2f - tolerance <= point.Y) && (point.Y <= center.Y + size / 2f + tolerance)
            ) {

            // On a hit the caller's point is moved onto the marker's center.
            point = center;
            return true;
        }

        return false;
    }
    /// オブジェクトの包含位置によるスナップ
    public override void Drag(Graphics graphics, IRefreshable target, ref PointF topLeft, ref PointF bottomRight) {
        // Base extents are gathered first and then only widened here, never shrunk.
        base.Drag(graphics, target, ref topLeft, ref bottomRight);

        float size = GetBorderWidth(target.Style);

        // 参照点取得
        PointF center;
        if (((ISelectable)this).IsEditing()) {
            center = TargetPosition();
        } else {
            center = LocalPosition();
        }

        // 左上位置
        if (topLeft.X > center.X - size / 2f) {
            // A corner moves outward only when the square sticks past it: center (10,10), size 4
            // and topLeft (9,12) give topLeft (8,8).
            topLeft.X = center.X - size / 2f;
        }
        if (topLeft.Y > center.Y - size / 2f) {
            topLeft.Y = center.Y - size / 2f;
        }

        // 右下位置
        if (bottomRight.X < center.X + size / 2f) {
            bottomRight.X = center.X + size / 2f;
        }
        if (bottomRight.Y < center.Y + size / 2f) {
            bottomRight.Y = center.Y + size / 2f;
        }
    }


    /// 複製を生成
    public override IShape Clone() {

        // インスタンス作成
        PointHandle work = new PointHandle();

        // 複製
        if (CopyTo(work)) {
            // Returns the copy only when CopyTo succeeded, otherwise null.
            return (work);
        }

        // 複製失敗
        return (null);
    }
    /// 複製
    public override bool CopyTo(IShape target) {
        // A false from the base copy stops before any position is copied.
        if (!base.CopyTo(target)) {
            return (false);
        }

        // オブジェクトデータをキャスト
        PointHandle work = target as PointHandle;
        // A target of another type is rejected after the base copy has already run.
        if (work == null) {
            return (false);
        }

        // Only the stored position is copied, so the clone starts with no working position
        // whatever this handle's edit state.
        work.LocalPosition(LocalPosition());

        return true;
    }


    /// 移動終了時の処理
    public override void Render(Graphics graphics, IRefreshable target, PointF origin, TransformMatrix matrix, EditorHost.MoveMode moveMode, float scale, PointF offset) {
        // The stored position is mapped through origin, matrix and scale, and the result becomes
        // the working position; the stored one is unchanged until CommitEdit.
        base.Render(graphics, target, origin, matrix, moveMode, scale, offset);

        // 頂点を取得
        PointF[] points = new PointF[1];
        points[0] = LocalPosition();

        // 画面座標に変換
        if (moveMode == EditorHost.MoveMode.ORTHOGONAL) {
            // Orthogonal moves transform with a scale of 1 instead of the supplied scale.
            ISelectable.TransformPoints(points, origin, matrix, 1f, offset);
        } else {
            ISelectable.TransformPoints(points, origin, matrix, scale, offset);
        }

        // 設定
        TargetPosition(points[0]);
    }
    #endregion

    #region ファイルアクセス
    /// 保存前情報取得
    protected override void CommitEdit() {
        // Makes the working position the stored one; reading it through TargetPosition switches
        // the editing flag on.
        base.CommitEdit();

        // 属性設定
        LocalPosition(TargetPosition());
    }
    /// ファイル読み込み
    public override bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> names) {

        XmlAttributeCollection attributes = node.Attributes;
        // The position attribute is read before the base data, under the same looked-up name
        // SaveXml writes.
        LocalPosition(XmlAttributeParser.GetPointF(attributes[StringResourceLoader.LookupString(-622453871)]));

        return (base.LoadXml(node, style, names));
    }
    /// ファイル書き込み
    public override bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> names) {

        XmlDocument document = node.OwnerDocument;

        // 書込み
        XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622453871), LocalPosition());

        // Writes this handle's attribute before the base data, in the order LoadXml reads them.
        return (base.SaveXml(node, style, names));
    }
    /// バイナリファイル読み込み
    public override bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float scale, int version) {

        // Base fields precede the point in the stream, the same order WriteBinary writes them.
        if (!base.ReadBinary(stream, style, format, scale, version)) {
            return (false);
        }

        PointF position;
        position = default(PointF);

        // position is applied whatever the read reports, and the read result becomes the return
        // value.
        bool result = ItemSequence.Read(stream, out position);

        // 座標を補正
        if ((format & ExportFormat.Absolute) == 0) {
            // Relative files hold positions divided by scale, so they are multiplied back: a
            // stored (50,25) with scale 2 becomes (100,50).
            position.X *= scale;
            position.Y *= scale;
        }

        // 回転中心点設定
        LocalPosition(position);

        return result;
    }
    /// バイナリファイル書き込み
    public override bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF origin, float scale) {

        // Nothing of this handle is written if the base part fails.
        if (!base.WriteBinary(stream, style, format, origin, scale)) {
            return (false);
        }

        // 回転中心点取得
        PointF position = LocalPosition();

        // 座標を補正
        if ((format & ExportFormat.Absolute) == 0) {
            // Unless Absolute is set the point is made relative to origin and divided by scale:
            // (110,60) with origin (10,10) and scale 2 is written as (50,25).
            position.X -= origin.X;
            position.Y -= origin.Y;
            position.X /= scale;
            position.Y /= scale;
        }

        // ファイル書き込み
        ItemSequence.Write(stream, position);

        return true;
    }
    /// 取り込み
    public override bool Import(DataModel model, Graphics graphics, StyleConfig style, PointF point, float scale) {

        return (true);
    }

    #endregion


    /// 参照頂点情報保持クラス
    private sealed class PositionBox {
        /// 値保持用
        public PointF Position;
        /// <summary>
        /// Mutable box, so the stored position is updated in place and its absence is a null
        /// reference.
        /// </summary>
        public PositionBox(PointF position) {
            Position = position;
        }
    }
}
