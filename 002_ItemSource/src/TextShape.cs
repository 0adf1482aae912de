/*
 * Holds a piece of text placed on a drawing, and draws it, hit-tests it and moves it under
 * transforms. The text's position, size, spacing and angle live in a committed Placement. While
 * editing they also live in a draft copied from it, and CommitEdit writes the draft back. GetBox
 * reads the draft whenever editing; Attach reads it under narrower conditions. Render rebuilds the
 * draft from the committed values on every call, so repeated calls during one move do not stack.
 * GetBox turns the chosen placement into an oriented box used by HitTest, Intersects, IsInside and
 * Drag, with a NaN anchor meaning there is nothing to test.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// 文字物件
/// </summary>
sealed class TextShape : ReferenceSlot
{
    /// <summary>
    /// Fill for the glyphs in the ordinary output modes; when it is null, Attach draws nothing and
    /// GetBox returns the empty box.
    /// </summary>
    private CachedColorBrush color;
    private FontSpec font;
    /// <summary>
    /// Drawn string; null or empty makes Attach skip drawing and makes GetBox return the
    /// NaN-anchored empty box.
    /// </summary>
    public string text;
    /// <summary>
    /// Chooses which point of the measured text box the stored position denotes; PlaceText and
    /// Render convert between that point and the text center.
    /// </summary>
    public System.Drawing.ContentAlignment textAlignment;
    /// <summary>
    /// Committed placement. It may be null after the constructor runs with initialize false; the
    /// getters then return the same defaults a new Placement holds, and the setters create one
    /// first.
    /// </summary>
    private Placement placement;
    /// <summary>
    /// Draft placement, non-null only while drafting: OnEditingChanged creates or clears it, Render
    /// replaces it, and CommitEdit copies it back.
    /// </summary>
    private Placement draftPlacement;
    /// <summary>
    /// Decides which pass draws the shape while the edit mode is Default: On draws only in the
    /// Secondary mode, Off draws in every other mode. SetMode resets it to Off when the edit mode
    /// leaves Default.
    /// </summary>
    public HandleMode renderMode = HandleMode.Off;

    /// <summary>
    /// 文字物件
    /// </summary>
    internal TextShape(bool initialize = true)
    {
        // With initialize false every reference field stays null; the null checks in the getters,
        // setters, Attach and GetBox cover that state.
        if (initialize)
        {
            this.color = new CachedColorBrush();
            this.font = new FontSpec();
            this.text = null;
            this.placement = new Placement();
            this.textAlignment = System.Drawing.ContentAlignment.BottomLeft;
        }
    }
    /// <summary>
    /// 文字物件
    /// </summary>
    /// <param name="text">文字</param>
    /// <param name="font">字型</param>
    /// <param name="color">顏色</param>
    /// <param name="position">位置</param>
    /// <param name="textAlignment">文字對齊</param>
    /// <param name="size">大小</param>
    /// <param name="angle">角度</param>
    /// <param name="spacing">文字間距</param>
    public TextShape(string text, FontSpec font, CachedColorBrush color, System.Drawing.PointF position, System.Drawing.ContentAlignment textAlignment,
        System.Drawing.SizeF size, float angle, float spacing)
    {
        this.color = new CachedColorBrush(color);
        this.font = new FontSpec(font);
        this.text = text;
        // Position, spacing, size and angle are kept together as the committed placement; no draft
        // exists until editing starts.
        this.placement = new Placement(position, spacing, size, angle);
        this.textAlignment = textAlignment;
    }
    /// <summary>
    /// 字串
    /// </summary>
    public override string ToString()
    {
        // String.Format formats a null text as an empty string, giving "[]".
        return String.Format("[{0}]", this.text);
    }
    /// <summary>
    /// 物件種類
    /// </summary>
    public override ShapeKind GetKind()
    {
        return ShapeKind.Text;
    }
    protected override void ReleaseResources()
    {
        base.ReleaseResources();
    }
    /// <summary>
    /// 顏色
    /// </summary>
    /// <returns></returns>
    public CachedColorBrush GetFillStyle()
    {
        return this.color;
    }
    /// <summary>
    /// 字型
    /// </summary>
    /// <returns></returns>
    public FontSpec GetFont()
    {
        return this.font;
    }
    #region 位置,間距,大小,角度
    /// <summary>
    /// 文字在圖庫中的位置
    /// </summary>
    /// <returns></returns>
    public System.Drawing.PointF GetPosition()
    {
        // Without a placement this reports the origin, the same value a new Placement holds.
        if (this.placement == null)
        {
            return new System.Drawing.PointF();
        }
        return this.placement.Position;
    }
    /// <summary>
    /// 文字在圖庫中的位置
    /// </summary>
    public void SetPosition(System.Drawing.PointF value)
    {
        // Setters create the placement lazily, so the fields not being set get the defaults of a
        // new Placement.
        if (this.placement == null)
        {
            this.placement = new Placement();
        }
        this.placement.Position = value;
    }
    /// <summary>
    /// 文字間距
    /// </summary>
    /// <returns></returns>
    public float GetSpacing()
    {
        if (this.placement == null)
        {
            return 0.0f;
        }
        return this.placement.Spacing;
    }
    /// <summary>
    /// 文字間距
    /// </summary>
    public void SetSpacing(float value)
    {
        if (this.placement == null)
        {
            this.placement = new Placement();
        }
        this.placement.Spacing = value;
    }
    /// <summary>
    /// 文字在圖庫中的大小
    /// </summary>
    /// <returns></returns>
    public System.Drawing.SizeF GetSize()
    {
        // The 1 by 1 fallback matches the default Size of a new Placement, so a missing placement
        // and a fresh one measure alike.
        if (this.placement == null)
        {
            return new System.Drawing.SizeF(1.0f, 1.0f);
        }
        return this.placement.Size;
    }
    /// <summary>
    /// 文字在圖庫中的大小
    /// </summary>
    public void SetSize(System.Drawing.SizeF value)
    {
        if (this.placement == null)
        {
            this.placement = new Placement();
        }
        this.placement.Size = value;
    }
    /// <summary>
    /// 文字在圖庫中的角度
    /// </summary>
    /// <returns></returns>
    public float GetAngle()
    {
        if (this.placement == null)
        {
            return 0.0f;
        }
        return this.placement.Angle;
    }
    /// <summary>
    /// 文字在圖庫中的角度
    /// </summary>
    public void SetAngle(float value)
    {
        if (this.placement == null)
        {
            this.placement = new Placement();
        }
        this.placement.Angle = value;
    }
    #endregion
    #region 修改中的位置,間距,大小,角度
    /// <summary>
    /// 文字在圖庫中的位置
    /// </summary>
    public System.Drawing.PointF GetDraftPosition()
    {
        // Even a read goes through SetEditing(true), so calling any draft getter switches
        // drafting on.
        this.SetEditing(true);
        // Reads draftPlacement directly and relies on SetEditing(true) having produced a draft
        // through OnEditingChanged; the same holds for every draft accessor below.
        return this.draftPlacement.Position;
    }
    /// <summary>
    /// 文字在圖庫中的位置
    /// </summary>
    public void SetDraftPosition(System.Drawing.PointF value)
    {
        this.SetEditing(true);
        this.draftPlacement.Position = value;
    }
    /// <summary>
    /// 文字間距
    /// </summary>
    public float GetDraftSpacing()
    {
        this.SetEditing(true);
        return this.draftPlacement.Spacing;
    }
    /// <summary>
    /// 文字間距
    /// </summary>
    public void SetDraftSpacing(float value)
    {
        this.SetEditing(true);
        this.draftPlacement.Spacing = value;
    }
    /// <summary>
    /// 文字在圖庫中的大小
    /// </summary>
    public System.Drawing.SizeF GetDraftSize()
    {
        this.SetEditing(true);
        return this.draftPlacement.Size;
    }
    /// <summary>
    /// 文字在圖庫中的大小
    /// </summary>
    public void SetDraftSize(System.Drawing.SizeF value)
    {
        this.SetEditing(true);
        this.draftPlacement.Size = value;
    }
    /// <summary>
    /// 文字在圖庫中的角度
    /// </summary>
    public float GetDraftAngle()
    {
        this.SetEditing(true);
        return this.draftPlacement.Angle;
    }
    /// <summary>
    /// 文字在圖庫中的角度
    /// </summary>
    public void SetDraftAngle(float value)
    {
        this.SetEditing(true);
        this.draftPlacement.Angle = value;
    }
    #endregion
    #region 修改過的資訊才有記錄
    /// <summary>
    /// 是否記錄修改過的位置
    /// </summary>
    protected override void OnEditingChanged(bool drafting)
    {
        // Entering drafting makes sure both placements exist. An existing draft is kept, so draft
        // values set earlier survive later calls made with drafting true.
        if (drafting == true)
        {
            if (this.placement == null)
            { this.placement = new Placement(); }
            if (this.draftPlacement == null)
            { this.draftPlacement = new Placement(this.placement); }
        }
        else
        {
            // Leaving drafting drops the draft without copying it back; only CommitEdit writes
            // draft values into the committed placement.
            this.draftPlacement = null;
        }
    }
    #endregion
    #region 狀態
    /// <summary>
    /// 狀態
    /// </summary>
    public override Bounds2 GetEditMode()
    {
        return base.GetEditMode();
    }
    /// <summary>
    /// 狀態
    /// </summary>
    public override void SetMode(Bounds2 value)
    {
        base.SetMode(value);
        // Any edit mode other than Default turns renderMode Off, so the shape goes back to being
        // drawn in the non-Secondary passes.
        if (base.GetEditMode() != Bounds2.Default) { this.renderMode = HandleMode.Off; }
    }
    #endregion
    #region 繪圖與選取
    /// <summary>
    /// 畫圖
    /// </summary>
    public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 offset)
    {
        // In the Default edit mode the shape is drawn in exactly one kind of pass: Secondary when
        // renderMode is On, every other mode when it is Off. Other edit modes skip this filter.
        if (base.GetEditMode() == Bounds2.Default)
        {
            if (mode == DrawMode2.Secondary)
            {
                if (this.renderMode != HandleMode.On)
                { return; }
            }
            else
            {
                if (this.renderMode != HandleMode.Off)
                { return; }
            }
        }
        // An invisible shape, empty text or a missing color ends drawing before any pen or brush
        // is built.
        if (((ISelectable)this).IsVisible() == false)
        { return; }
        if (String.IsNullOrEmpty(this.text))
        { return; }
        if (this.color == null)
        { return; }
        StyleConfig style = view.Style;
        DrawMode2 drawMode = mode;
        PenSpec pen;
        CachedColorBrush brush;
        // Output modes use the shape's own color, with its tint for the outline pen. Highlight,
        // Primary and Secondary replace both with colors from the view's style. Any other mode
        // draws nothing.
        switch (drawMode)
        {
            case DrawMode2.Normal:
            case DrawMode2.Print:
            case DrawMode2.Preview:
            case DrawMode2.Export:
            case DrawMode2.Thumbnail:
                pen = new PenSpec(this.color.TintColor, 1);
                brush = this.color;
                break;
            case DrawMode2.Highlight:
                pen = new PenSpec(style.HighlightColor, 1);
                brush = new CachedColorBrush(style.HighlightColor);
                break;
            case DrawMode2.Primary:
                pen = new PenSpec(style.PrimaryStyle.FillColor, 1);
                brush = new CachedColorBrush(style.PrimaryStyle.FillColor);
                break;
            case DrawMode2.Secondary:
                pen = new PenSpec(style.SecondaryStyle.FillColor, 1);
                brush = new CachedColorBrush(style.SecondaryStyle.FillColor);
                break;
            default: return;
        }
        System.Drawing.PointF position;
        float spacing, angle;
        System.Drawing.SizeF size;
        // The draft is drawn while editing. In the Equal edit mode it is shown only in the
        // Secondary pass, and the other passes keep the committed placement.
        if (((ISelectable)this).IsEditing() == true && (base.GetEditMode() != Bounds2.Equal || mode == DrawMode2.Secondary))
        {
            position = this.GetDraftPosition();
            spacing = this.GetDraftSpacing();
            size = this.GetDraftSize();
            angle = this.GetDraftAngle();
        }
        else
        {
            position = this.GetPosition();
            spacing = this.GetSpacing();
            size = this.GetSize();
            angle = this.GetAngle();
        }
        // The offset shifts only this local copy of the position; the stored placement is left
        // unchanged.
        position.X += offset.GetX();
        position.Y += offset.GetY();
        canvas.DrawText(this.text, this.font, brush, pen, position, this.textAlignment, size.Width, size.Height, spacing, angle);
    }


    /// <summary>
    /// 向量外積
    /// <para>正:左側</para>
    /// <para>負:右側</para>
    /// </summary>
    private float Cross(System.Drawing.PointF first, System.Drawing.PointF second)
    {
        // Example: first (2,0) and second (1,0.5) give 2*0.5 - 0*1 = 1, so the second vector lies
        // to the left of the first.
        return first.X * second.Y - first.Y * second.X;
    }

    /// <summary>
    /// 向量相減
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <returns></returns>
    private System.Drawing.PointF Subtract(System.Drawing.PointF p1, System.Drawing.PointF p2)
    {
        return new System.Drawing.PointF(p1.X - p2.X, p1.Y - p2.Y);
    }

    /// <summary>
    /// 取得文字外框
    /// </summary>
    private Canvas.OrientedBox GetBox(System.Drawing.Graphics graphics, IRefreshable view)
    {
        if (((ISelectable)this).IsVisible() == false || String.IsNullOrEmpty(this.text) ||
            this.color == null)
        {
            // A NaN anchor X marks the box as empty; every caller checks it with Single.IsNaN
            // before using the corners.
            Canvas.OrientedBox empty = new Canvas.OrientedBox();
            empty.Anchor.X = float.NaN;
            return empty;
        }
        System.Drawing.PointF position;
        float spacing;
        System.Drawing.SizeF size;
        float angle;
        // Unlike Attach, the box uses the draft whenever editing, whatever the edit mode.
        if (((ISelectable)this).IsEditing() == true)
        {
            position = this.GetDraftPosition(); spacing = this.GetDraftSpacing(); size = this.GetDraftSize();
            angle = this.GetDraftAngle();
        }
        else
        {
            position = this.GetPosition(); spacing = this.GetSpacing(); size = this.GetSize();
            angle = this.GetAngle();
        }
        // The box is computed without the drawing offset that Attach adds, so it lies in the same
        // coordinates as the stored position.
        return Canvas.GetTextBounds(graphics, view,
             this.text, this.font, position, this.textAlignment,
             size.Width, size.Height, spacing, angle);

    }

    /// <summary>
    /// 點是否落在文字外框內
    /// </summary>
    public override bool HitTest(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.Point screenPoint, System.Drawing.PointF point, float tolerance)
    {
        Canvas.OrientedBox box = this.GetBox(graphics, view);

        if (Single.IsNaN(box.Anchor.X)) { return false; }

        // Walks the four edges in corner order, wrapping from corner 3 back to 0, and rejects the
        // point as soon as it lies to the right of an edge. This treats the box as convex, with
        // corners running counterclockwise in the sense of Cross. Example: with corners (0,0),
        // (2,0), (2,1), (0,1) and point (1,0.5), every edge gives a cross product of 1.
        for (int i = 0; i < 4; i++)
        {
            int j = i + 1;
            if (j == 4) { j = 0; }
            float side = this.Cross(
                            this.Subtract(box.GetCorner(j), box.GetCorner(i)),
                            this.Subtract(point, box.GetCorner(i)));
            // A zero cross product, which means the point lies exactly on an edge line, still
            // counts as inside.
            if (side < 0) { return false; }
        }

        return true;
    }

    /// <summary>
    /// 投影重疊測試
    /// </summary>
    private bool IsWithinProjection(Vector2 axis, Vector2 first, Vector2 second, Vector2 distance)
    {
        // Separating-axis check on an unnormalized axis a: the shapes overlap along a when
        // |a·distance| <= a·a + |a·first| + |a·second|, with every term scaled by |a|. The a·a
        // term is the axis shape's own half extent, which holds because each call passes one of a
        // shape's half vectors as the axis. Example: axis (1,0), halves (2,0) and (0,1), distance
        // (4,0): 4 > 1 + 2 + 0, so the shapes are apart.
        double length = (double)axis.GetX() * axis.GetX() + (double)axis.GetY() * axis.GetY();
        double extent = Math.Abs((double)axis.GetX() * first.GetX() + (double)axis.GetY() * first.GetY());
        extent += Math.Abs((double)axis.GetX() * second.GetX() + (double)axis.GetY() * second.GetY());
        double projected = Math.Abs((double)axis.GetX() * distance.GetX() + (double)axis.GetY() * distance.GetY());
        return projected <= length + extent;
    }
    /// <summary>
    /// 是否與線段相交
    /// </summary>
    public override bool Intersects(System.Drawing.Graphics graphics, IRefreshable view, Vector2 start, Vector2 end, System.Drawing.PointF screenPoint, Vector2 firstHalf, Vector2 secondHalf, System.Drawing.PointF center)
    {
        // Compares the text box, given by its center and its half width and half height vectors,
        // with another shape given by center and the half vectors firstHalf and secondHalf. A
        // false from any projection test ends the check.
        Canvas.OrientedBox box = this.GetBox(graphics, view);
        if (Single.IsNaN(box.Anchor.X)) { return false; }
        //1/2矩形
        Vector2 halfWidth = new Vector2((box.BottomRight.X - box.BottomLeft.X) / 2,
                                        (box.BottomRight.Y - box.BottomLeft.Y) / 2);
        Vector2 halfHeight = new Vector2((box.TopLeft.X - box.BottomLeft.X) / 2,
                                         (box.TopLeft.Y - box.BottomLeft.Y) / 2);
        //矩形中心
        System.Drawing.PointF boxCenter = new System.Drawing.PointF(
            (box.BottomRight.X + box.BottomLeft.X + box.TopLeft.X + box.TopRight.X) / 4,
            (box.BottomRight.Y + box.BottomLeft.Y + box.TopLeft.Y + box.TopRight.Y) / 4);
        // Center-to-center vector that every projection test measures against.
        Vector2 distance = new Vector2(center.X - boxCenter.X, center.Y - boxCenter.Y);

        // The other shape's half vectors are tried as axes first. For each one, its own extent is
        // the axis length squared, and the box adds the projections of its half edges.
        if (IsWithinProjection(firstHalf, halfWidth, halfHeight, distance) == false) { return false; }
        if (IsWithinProjection(secondHalf, halfWidth, halfHeight, distance) == false) { return false; }
        // If the box's width direction has a near-zero X or Y component, the first two tests
        // decide the result and the box's own axes are not tried.
        if (FloatComparer.AlmostEqual(halfWidth.GetX(), 0f) || FloatComparer.AlmostEqual(halfWidth.GetY(), 0f))
        { return true; }
        // Otherwise the box's half edges become the axes, and the other shape's half vectors
        // supply the extra extent.
        if (IsWithinProjection(halfWidth, firstHalf, secondHalf, distance) == false) { return false; }
        if (IsWithinProjection(halfHeight, firstHalf, secondHalf, distance) == false) { return false; }

        return true;
    }
    /// <summary>
    /// 物件是否全包含於矩形內
    /// </summary>
    public override bool IsInside(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.Rectangle screenRect, System.Drawing.RectangleF rect)
    {
        Canvas.OrientedBox box = this.GetBox(graphics, view);

        if (Single.IsNaN(box.Anchor.X)) { return false; }

        for (int i = 0; i < 4; i++)
        {
            // RectangleF.Contains counts the left and top edges as inside but the right and bottom
            // edges as outside, so a corner lying exactly on the rectangle's right or bottom side
            // fails the test.
            if (rect.Contains(box.GetCorner(i)) == false) { return false; }
        }
        //所有角點在矩形內
        return true;
    }

    public override bool LoadXml(System.Xml.XmlNode node, StyleConfig style, Dictionary<int, string> table)
    {
        return false;
    }
    public override bool SaveXml(System.Xml.XmlNode node, StyleConfig style, Dictionary<int, string> table)
    {
        return false;
    }
    public override bool ReadBinary(System.IO.Stream stream, StyleConfig style, ExportFormat format, float scale, int version)
    {
        return false;
    }
    public override bool WriteBinary(System.IO.Stream stream, StyleConfig style, ExportFormat format, System.Drawing.PointF origin, float scale)
    {
        return false;
    }
    public override bool Import(DataModel model, System.Drawing.Graphics graphics, StyleConfig style, System.Drawing.PointF origin, float scale)
    {
        return false;
    }

    public override bool Validate(StyleConfig style)
    {
        return true;
    }

    public override void Bind(IRefreshable view)
    {
    }

    /// <summary>
    /// 取得外框範圍
    /// </summary>
    public override void Drag(System.Drawing.Graphics graphics, IRefreshable view, ref System.Drawing.PointF min, ref System.Drawing.PointF max)
    {
        // Grows the caller's min and max in place to cover the box corners. The caller seeds them,
        // and an empty box leaves them untouched. Example: min (0,0) and max (5,5) with a corner
        // at (7,-1) become min (0,-1) and max (7,5).
        Canvas.OrientedBox box = this.GetBox(graphics, view);

        if (Single.IsNaN(box.Anchor.X)) { return; }

        for (int i = 0; i < 4; i++)
        {
            System.Drawing.PointF corner = box.GetCorner(i);
            if (min.X > corner.X) { min.X = corner.X; }
            if (min.Y > corner.Y) { min.Y = corner.Y; }
            if (max.X < corner.X) { max.X = corner.X; }
            if (max.Y < corner.Y) { max.Y = corner.Y; }
        }
        return;
    }
    #endregion

    public override bool CopyTo(IShape shape)
    {
        return false;
    }

    public override IShape Clone()
    {
        return null;
    }

    public override void GetSize(ref int column, ref int row)
    { }

    #region 移動物件
    /// <summary>
    /// 移動物件
    /// </summary>
    /// <param name="graphics">繪圖</param>
    /// <param name="view">畫面</param>
    /// <param name="origin">基準點</param>
    /// <param name="matrix">轉換矩陣</param>
    /// <param name="mode">移動模式</param>
    /// <param name="scale">插入的比例</param>
    /// <param name="shift">插入的偏移</param>
    public override void Render(System.Drawing.Graphics graphics, IRefreshable view,
        System.Drawing.PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float scale, System.Drawing.PointF shift)
    {
        // Makes sure a committed placement exists, since both branches below copy it into a fresh
        // draft.
        if (this.placement == null)
        { this.placement = new Placement(); }
        // Without a matrix only the position moves. The draft starts from the committed placement,
        // and its one point goes through ISelectable.TransformPoints with scale 1 in the Equal
        // move mode and the given scale otherwise. Size, spacing and angle keep their committed
        // values.
        if (matrix == null)
        {
            this.draftPlacement = new Placement(this.placement);
            System.Drawing.PointF[] points = new System.Drawing.PointF[1];
            points[0] = this.draftPlacement.Position;
            if (mode == EditorHost.MoveMode.Equal)
            {
                ISelectable.TransformPoints(points, origin, matrix, 1, shift);
            }
            else
            {
                ISelectable.TransformPoints(points, origin, matrix, scale, shift);
            }
            this.draftPlacement.Position = points[0];
            return;
        }
        // The draft is rebuilt from the committed placement on every call, so repeated calls
        // during one move each start from the same values and never stack.
        this.draftPlacement = new Placement(this.placement);
        // Position is a field of a class, so these compound assignments change the draft's point
        // in place. The position is made relative to origin and, except in the Equal move mode,
        // multiplied by scale. Example: position (10,4), origin (2,2) and scale 2 give (16,4).
        this.draftPlacement.Position.X -= origin.X;
        this.draftPlacement.Position.Y -= origin.Y;
        if (mode != EditorHost.MoveMode.Equal)
        {
            this.draftPlacement.Position.X *= scale;
            this.draftPlacement.Position.Y *= scale;
        }
        using (MatrixScope scope = new MatrixScope(view))
        {
            // Rotates by the committed angle, then appends the given matrix with
            // MultiplyWithExtra. This result is used only to see where the text's up vector (0,
            // height) ends up, and the matrix is reset afterwards.
            scope.GetMatrix().Rotate(this.GetAngle(), System.Drawing.Drawing2D.MatrixOrder.Append);
            matrix.MultiplyWithExtra(scope.GetMatrix(), System.Drawing.Drawing2D.MatrixOrder.Append);
            System.Drawing.PointF[] vectors = new System.Drawing.PointF[1];
            vectors[0] = new System.Drawing.PointF(0, this.GetSize().Height);
            scope.GetMatrix().TransformVectors(vectors);
            //判斷是否翻轉
            int flip = 0;
            // flip records the sign of the transformed up vector's Y: 1 for positive, -1 for
            // negative, and 0 when the Y part is zero. It later chooses which half-turn correction
            // applies to the new angle.
            if (vectors[0].Y > 0)
            {
                flip = 1;
            }
            else if (vectors[0].Y < 0)
            {
                flip = -1;
            }
            System.Drawing.SizeF size = this.GetSize();
            // Measured with the committed size and spacing, because these describe the text before
            // the transform.
            System.Drawing.SizeF textSize = Canvas.MeasureText(graphics, this.text, this.font,
                size.Width, size.Height, this.GetSpacing());
            System.Drawing.PointF offset = new System.Drawing.PointF(0, 0);
            // Offset from the alignment point to the text center in the text's unrotated frame.
            // Left alignments move by plus half the width, right ones by minus half, top ones by
            // minus half the height, bottom ones by plus half, and centers and middles by 0.
            // Example: BottomLeft with a 10 by 4 measure gives (5,2).
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    offset.X = textSize.Width / 2;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                case System.Drawing.ContentAlignment.MiddleRight:
                case System.Drawing.ContentAlignment.BottomRight:
                    offset.X = -textSize.Width / 2;
                    break;
            }
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.TopRight:
                    offset.Y = -textSize.Height / 2;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                case System.Drawing.ContentAlignment.BottomCenter:
                case System.Drawing.ContentAlignment.BottomRight:
                    offset.Y = textSize.Height / 2;
                    break;
            }
            // Builds the text frame: shift to the center, rotate by the committed angle, move to
            // the relative position, then apply the given matrix. Point (0,0) of this frame maps
            // to the transformed text center, and its vectors give the transformed width, height
            // and spacing.
            scope.GetMatrix().Reset();
            scope.GetMatrix().Translate(offset.X, offset.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Rotate(this.GetAngle(),
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Translate(
                this.draftPlacement.Position.X, this.draftPlacement.Position.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            matrix.Multiply(scope.GetMatrix(), System.Drawing.Drawing2D.MatrixOrder.Append);
            vectors = new System.Drawing.PointF[3];
            vectors[0] = new System.Drawing.PointF(this.GetSize().Width, 0);
            vectors[1] = new System.Drawing.PointF(0, this.GetSize().Height);
            vectors[2] = new System.Drawing.PointF(this.GetSpacing(), 0);
            scope.GetMatrix().TransformVectors(vectors);
            // Width is the length of the transformed width vector. Height is the parallelogram
            // area |cross| divided by that width, which is the perpendicular height, so a shear
            // does not inflate it. Example: width vector (3,4) and height vector (0,5) give width
            // 5, cross 15 and height 3.
            float cross = vectors[0].X * vectors[1].Y -
                vectors[1].X * vectors[0].Y;
            float width = (float)(Math.Sqrt(vectors[0].X * vectors[0].X + vectors[0].Y * vectors[0].Y));
            float height = (cross < 0 ? -cross : cross) / width;
            this.draftPlacement.Size = new System.Drawing.SizeF(width, height);
            // The font is replaced at once with one of the same family, sized by the new width.
            // This happens on the shape itself rather than in the draft, so CommitEdit does not
            // carry it and dropping the draft does not undo it.
            this.font = new FontSpec(this.font.FamilyName, width);
            this.draftPlacement.Spacing = (float)(Math.Sqrt(vectors[2].X * vectors[2].X +
                vectors[2].Y * vectors[2].Y));
            //轉換後的角度
            this.draftPlacement.Angle = (float)(Math.Atan2(vectors[0].Y, vectors[0].X) * 180 / Math.PI);
            // The angle of the transformed width vector, in degrees, is folded into [0, 360).
            // Example: (3,4) gives about 53.13, and (0,-1) gives -90, which is stored as 270.
            while (this.draftPlacement.Angle >= 360) { this.draftPlacement.Angle -= 360; }
            while (this.draftPlacement.Angle < 0) { this.draftPlacement.Angle += 360; }
            // A half turn is applied where needed so the angle lands in a fixed range. With flip
            // -1 it ends within 90 to 270; with flip 1 it ends outside the open range 90 to 270;
            // with flip 0 it is unchanged. Example: flip -1 and 30 becomes 210.
            if (flip < 0 && this.draftPlacement.Angle < 90) { this.draftPlacement.Angle += 180; }
            if (flip < 0 && this.draftPlacement.Angle > 270) { this.draftPlacement.Angle -= 180; }
            if (flip > 0 && 90 < this.draftPlacement.Angle && this.draftPlacement.Angle < 180) { this.draftPlacement.Angle += 180; }
            if (flip > 0 && 180 <= this.draftPlacement.Angle && this.draftPlacement.Angle < 270) { this.draftPlacement.Angle -= 180; }
            System.Drawing.PointF[] points = new System.Drawing.PointF[1];
            points[0] = new System.Drawing.PointF(0, 0);
            // The transformed origin of the frame is the new text center.
            scope.GetMatrix().TransformPoints(points);
            offset = points[0];
            // Measured again with the new size, the new spacing and the replaced font, because the
            // anchor must be placed from the text's new extent.
            textSize = Canvas.MeasureText(graphics, this.text, this.font,
                width, height, this.draftPlacement.Spacing);
            System.Drawing.PointF anchor = new System.Drawing.PointF(0, 0);
            // Reverse of the earlier offset, from the center back to the alignment point, with
            // every sign flipped. Example: BottomLeft with a 10 by 4 measure gives (-5,-2).
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    anchor.X = -textSize.Width / 2;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                case System.Drawing.ContentAlignment.MiddleRight:
                case System.Drawing.ContentAlignment.BottomRight:
                    anchor.X = textSize.Width / 2;
                    break;
            }
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.TopRight:
                    anchor.Y = textSize.Height / 2;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                case System.Drawing.ContentAlignment.BottomCenter:
                case System.Drawing.ContentAlignment.BottomRight:
                    anchor.Y = -textSize.Height / 2;
                    break;
            }
            // Rotating the anchor by the new angle and moving it to the new center gives the new
            // alignment point; shift is added last, outside the transform.
            scope.GetMatrix().Reset();
            scope.GetMatrix().Rotate(this.draftPlacement.Angle,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Translate(offset.X, offset.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            points = new System.Drawing.PointF[1];
            points[0] = anchor;
            scope.GetMatrix().TransformPoints(points);
            this.draftPlacement.Position.X = points[0].X + shift.X;
            this.draftPlacement.Position.Y = points[0].Y + shift.Y;
        }
    }

    #endregion
    #region 修改後的位置寫入
    /// <summary>
    /// 將修改後的位置寫入
    /// </summary>
    protected override void CommitEdit()
    {
        // Without a draft there is nothing to commit, and the committed placement is left as it
        // is.
        if (this.draftPlacement == null)
        { return; }
        if (this.placement == null)
        { this.placement = new Placement(this.draftPlacement); }
        else
        {
            this.placement.Position = this.draftPlacement.Position;
            this.placement.Size = this.draftPlacement.Size;
            this.placement.Angle = this.draftPlacement.Angle;
            this.placement.Spacing = this.draftPlacement.Spacing;
        }
    }
    #endregion
    #region 變更文字對齊
    /// <summary>
    /// 變更文字對齊,文字位置不變
    /// </summary>
    public void PlaceText(System.Drawing.Graphics graphics, IRefreshable view, System.Drawing.ContentAlignment alignment, bool drafting)
    {
        System.Drawing.PointF position;
        float spacing, angle;
        System.Drawing.SizeF size;
        // Keeps the text where it is while changing which point the position refers to. It finds
        // the text center from the current alignment, switches the alignment, then walks from the
        // center to the new alignment point. With drafting true the draft accessors are used and
        // only the draft position changes; otherwise only the committed position changes.
        if (drafting == true)
        {
            position = this.GetDraftPosition(); spacing = this.GetDraftSpacing(); size = this.GetDraftSize();
            angle = this.GetDraftAngle();
        }
        else
        {
            position = this.GetPosition(); spacing = this.GetSpacing(); size = this.GetSize();
            angle = this.GetAngle();
        }
        // Measured once: the measure does not depend on the alignment, so it serves both the old
        // and the new offset.
        System.Drawing.SizeF textSize = Canvas.MeasureText(graphics, this.text, this.font,
            size.Width, size.Height, spacing);
        System.Drawing.PointF offset = new System.Drawing.PointF(0, 0);
        switch (this.textAlignment)
        {
            case System.Drawing.ContentAlignment.TopLeft:
            case System.Drawing.ContentAlignment.MiddleLeft:
            case System.Drawing.ContentAlignment.BottomLeft:
                offset.X = textSize.Width / 2;
                break;
            case System.Drawing.ContentAlignment.TopRight:
            case System.Drawing.ContentAlignment.MiddleRight:
            case System.Drawing.ContentAlignment.BottomRight:
                offset.X = -textSize.Width / 2;
                break;
        }
        switch (this.textAlignment)
        {
            case System.Drawing.ContentAlignment.TopLeft:
            case System.Drawing.ContentAlignment.TopCenter:
            case System.Drawing.ContentAlignment.TopRight:
                offset.Y = -textSize.Height / 2;
                break;
            case System.Drawing.ContentAlignment.BottomLeft:
            case System.Drawing.ContentAlignment.BottomCenter:
            case System.Drawing.ContentAlignment.BottomRight:
                offset.Y = textSize.Height / 2;
                break;
        }
        using (MatrixScope scope = new MatrixScope(view))
        {
            // Shift to the center, rotate, then move to the position; the image of (0,0) is the
            // text center. Example: angle 0, BottomLeft at (0,0) and a 10 by 4 measure give the
            // center (5,2).
            scope.GetMatrix().Translate(offset.X, offset.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Rotate(angle,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Translate(position.X, position.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            //文字中心
            System.Drawing.PointF[] points = new System.Drawing.PointF[1];
            points[0] = new System.Drawing.PointF(0, 0);
            scope.GetMatrix().TransformPoints(points);
            offset = points[0];
            // The alignment changes only here, after the center has been found from the old one.
            this.textAlignment = alignment;
            System.Drawing.PointF anchor = new System.Drawing.PointF(0, 0);
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    anchor.X = -textSize.Width / 2;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                case System.Drawing.ContentAlignment.MiddleRight:
                case System.Drawing.ContentAlignment.BottomRight:
                    anchor.X = textSize.Width / 2;
                    break;
            }
            switch (this.textAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.TopRight:
                    anchor.Y = textSize.Height / 2;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                case System.Drawing.ContentAlignment.BottomCenter:
                case System.Drawing.ContentAlignment.BottomRight:
                    anchor.Y = -textSize.Height / 2;
                    break;
            }
            // Rotating the new anchor and moving it to the center gives the new position.
            // Continuing the example with TopRight, the anchor (5,2) lands at (10,4).
            scope.GetMatrix().Reset();
            scope.GetMatrix().Rotate(angle,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            scope.GetMatrix().Translate(offset.X, offset.Y,
                System.Drawing.Drawing2D.MatrixOrder.Append);
            points = new System.Drawing.PointF[1];
            points[0] = anchor;
            scope.GetMatrix().TransformPoints(points);
            // Only the chosen placement's position is written; its size, spacing and angle stay as
            // they were.
            if (drafting == true)
            {
                this.draftPlacement.Position.X = points[0].X;
                this.draftPlacement.Position.Y = points[0].Y;
            }
            else
            {
                this.placement.Position.X = points[0].X;
                this.placement.Position.Y = points[0].Y;
            }
        }
    }

    #endregion

    /// <summary>
    /// 位置,間距,大小,角度
    /// </summary>
    private sealed class Placement
    {
        /// <summary>
        /// Public mutable fields, so Render and PlaceText change X and Y of Position in place
        /// through the owning Placement.
        /// </summary>
        public System.Drawing.PointF Position;
        public float Spacing;
        public System.Drawing.SizeF Size;
        public float Angle;

        public Placement()
        {
            this.Position = new System.Drawing.PointF();
            this.Spacing = 0f;
            // The default size of 1 by 1 matches the fallback that GetSize returns when no
            // placement exists.
            this.Size = new System.Drawing.SizeF(1f, 1f);
            this.Angle = 0f;
        }

        public Placement(System.Drawing.PointF position, float spacing, System.Drawing.SizeF size, float angle)
        {
            this.Position = position;
            this.Spacing = spacing;
            this.Size = size;
            this.Angle = angle;
        }

        public Placement(Placement source)
        {
            // PointF, SizeF and float are value types, so the new placement can change
            // independently of source.
            this.Position = source.Position;
            this.Spacing = source.Spacing;
            this.Size = source.Size;
            this.Angle = source.Angle;
        }
    }
}
