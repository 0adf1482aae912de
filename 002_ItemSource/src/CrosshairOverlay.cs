/*
 * Draws a one-pixel crosshair through `position` in the host style's grid colour: a vertical line
 * over the page height and a horizontal line over the page width. The pen is created on the first
 * visible draw and then recoloured on each later draw. Every hit, overlap, import, save and load
 * override returns false, and `Render` is empty. So the overlay takes no part in selection or
 * persistence, and `Attach` is its only drawing path.
 */
#region using

using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Xml;

#endregion

/// <summary>
/// 座標補助線
/// </summary>
internal sealed class CrosshairOverlay : ComponentBase
{
    // 座標補助線のペン
    private PenSpec m_HokojoPen;
    ///<summary> 座標 </summary>
    public Point position;

    #region ToString, GetFlags

    /// <summary>
    /// ユーザー形状名を返す
    /// </summary>
    /// <returns>ユーザー形状名</returns>
    public override string ToString()
    {
        // The display name comes from the string resource table by numeric key.
        return StringResourceLoader.LookupString(-622444907);
    }

    /// <summary>
    /// この形状の種別を返す
    /// </summary>
    /// <returns>形状種別</returns>
    public override ShapeKind GetKind()
    {
        return ShapeKind.USER_MACRODEFINE;
    }
    #endregion

    #region Initialize, Release

    protected override void ReleaseResources()
    {
        base.ReleaseResources();
    }

    protected override void CommitEdit()
    {
    }
    #endregion

    #region Draw

    /// <summary>
    /// 座標補助線を描画する
    /// </summary>
    /// <param name="canvas">描画先</param>
    /// <param name="host">表示情報</param>
    /// <param name="mode">描画モード</param>
    /// <param name="offset">オフセット</param>
    public override void Attach(
        Canvas canvas,
        IRefreshable host,
        DrawMode2 mode,
        Vector2 offset)
    {
        Size size;
        // While the overlay is hidden, nothing is drawn and the pen is neither created nor
        // updated.
        if (!((ISelectable)this).IsVisible())
        {
            return;
        }
        StyleConfig style = host.Style;
        // The pen is kept between draws and only recoloured, so a change to the host's grid colour
        // appears on the next draw without allocating a new pen.
        if (this.m_HokojoPen == null)
        {
            this.m_HokojoPen =
                new PenSpec(
                    style.GridColor,
                    1f);
        }
        else
        {
            this.m_HokojoPen.SetColorAndWidth(
                style.GridColor,
                1f);
        }
        // A negative X skips the vertical line, and so does an X at or beyond the page width. For
        // example, with width 800, X = 800 draws nothing, while X = 799 draws from (799, 0) to
        // (799, height - 1).
        if (this.position.X >= 0)
        {
            int x = this.position.X;
            size = host.Viewport.GetPageSize();
            Size sz = size;
            if (x < (sz.Width))
            {
                Point point8 = new Point(this.position.X, 0);
                Point point9 = new Point(
                    this.position.X,
                    host.Viewport.GetPageSize().Height - 1);
                canvas.DrawLine(this.m_HokojoPen, point8, point9, false);
            }
        }
        // The same rule holds for the horizontal line. Y must be at least 0 and below the page
        // height, and the line runs from x = 0 to width - 1.
        if (this.position.Y >= 0)
        {
            if (this.position.Y < host.Viewport.GetPageSize().Height)
            {
                Point point5 = new Point(0, this.position.Y);
                Point point6 = new Point(
                    host.Viewport.GetPageSize().Width - 1,
                    this.position.Y);
                canvas.DrawLine(this.m_HokojoPen, point5, point6, false);
            }
        }
    }

    /// <returns>常にfalseを返す</returns>
    public override bool HitTest(
        Graphics g,
        IRefreshable host,
        Point point,
        PointF origin,
        float scale)
    {
        // Returning false means a click at any point never reports a hit on this overlay.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool Intersects(
        Graphics g,
        IRefreshable host,
        Vector2 start,
        Vector2 end,
        PointF origin,
        Vector2 newStart,
        Vector2 newEnd,
        PointF offset)
    {
        // No segment or movement is reported as crossing the overlay.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool IsInside(
        Graphics g,
        IRefreshable host,
        Rectangle bounds,
        RectangleF area)
    {
        // The overlay is never reported as inside a selection rectangle.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool Import(
        DataModel model,
        Graphics g,
        StyleConfig style,
        PointF origin,
        float scale)
    {
        // No data is taken from the model.
        return false;
    }

    /// <summary>
    /// Empty, so only `Attach` puts the crosshair on screen.
    /// </summary>
    public override void Render(
        Graphics g,
        IRefreshable host,
        PointF origin,
        TransformMatrix matrix,
        EditorHost.MoveMode moveMode,
        float scale,
        PointF offset)
    {
    }
    #endregion

    #region Xml, Stream

    /// <returns>常にfalseを返す</returns>
    public override bool SaveXml(
        XmlNode xn,
        StyleConfig style,
        Dictionary<int, string> UserUnitLengthTable)
    {
        // `position` is not written to XML, and the false result reports that nothing was saved.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool LoadXml(
        XmlNode xn,
        StyleConfig style,
        Dictionary<int, string> UserUnitLengthTable)
    {
        // Nothing is read from XML, so `position` keeps its current value.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool ReadBinary(
        Stream stream,
        StyleConfig style,
        ExportFormat format,
        float scale,
        int version)
    {
        // The stream is not read.
        return false;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool WriteBinary(
        Stream stream,
        StyleConfig style,
        ExportFormat format,
        PointF origin,
        float scale)
    {
        // Nothing is written to the stream.
        return false;
    }
    #endregion

    #region Others

    /// <returns>常にtrueを返す</returns>
    public override bool Validate(StyleConfig style)
    {
        // The overlay has no state that can fail validation.
        return true;
    }

    public override void Bind(IRefreshable host)
    {
    }

    public override void Drag(
        Graphics g,
        IRefreshable host,
        ref PointF start,
        ref PointF end)
    {
    }

    public override IShape Clone()
    {
        // No copy is made, so callers receive null.
        return null;
    }

    /// <returns>常にfalseを返す</returns>
    public override bool CopyTo(IShape shape)
    {
        return false;
    }

    /// <summary>
    /// Leaves `width` and `height` exactly as the caller passed them.
    /// </summary>
    public override void GetSize(ref int width, ref int height)
    {
    }
    #endregion
}
