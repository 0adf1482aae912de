/*
 * Draws a small square marker around a document point. When the marker is visible and the view is
 * zoomed in far enough, it draws an 8×8 pixel outline centred on anchor in the style's primary
 * fill colour. It takes no part in editing or storage: hit and intersection tests return false,
 * XML, binary and import methods return false, Clone returns null, Validate returns true, and the
 * rest do nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

// 位置を示す四角いハンドル
internal sealed class HandleShape : ComponentBase
{
    /// <summary>
    /// Cached pen, made on the first draw and recoloured on later ones so style colour changes
    /// show.
    /// </summary>
    private PenSpec pen;
    public PointF anchor;

    public HandleShape(PointF anchor)
    {
        this.anchor = anchor;
    }

    public override string ToString()
    {
        return StringResourceLoader.LookupString(-622427249);
    }

    public override ShapeKind GetKind()
    {
        return ShapeKind.Handle;
    }

    protected override void ReleaseResources()
    {
        base.ReleaseResources();
    }

    public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 offset)
    {
        if (!((ISelectable)this).IsVisible())
        {
            return;
        }
        float scale = view.Viewport.GetFitScale();
        Size pageSize = view.Viewport.GetPageSize();
        // Drawn only while the fit scale is below page width / 200; for a page 1000 wide, that
        // means below 5.
        if (scale >= pageSize.Width / 200f)
        {
            return;
        }
        StyleConfig style = view.Style;
        if (pen == null)
        {
            pen = new PenSpec(style.PrimaryStyle.FillColor, 3f);
        }
        else
        {
            pen.SetColorAndWidth(style.PrimaryStyle.FillColor, 3f);
        }
        // The anchor becomes rounded view pixels, shifted by 4 so the 8×8 square is centred on it.
        Point topLeft = canvas.GetTransform().ToRoundedViewPoint(new PointF(anchor.X, anchor.Y));
        topLeft.X -= 4;
        topLeft.Y -= 4;
        canvas.DrawRectangle(pen, new Rectangle(topLeft, new Size(8, 8)));
    }

    public override bool HitTest(Graphics g, IRefreshable view, Point point, PointF location, float tolerance)
    {
        return false;
    }

    public override bool Intersects(Graphics g, IRefreshable view, Vector2 start, Vector2 end, PointF location, Vector2 min, Vector2 max, PointF origin)
    {
        return false;
    }

    public override bool IsInside(Graphics g, IRefreshable view, Rectangle rectangle, RectangleF bounds)
    {
        return false;
    }

    public override bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> names)
    {
        return false;
    }

    public override bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> names)
    {
        return false;
    }

    public override bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float scale, int mode)
    {
        return false;
    }

    public override bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF offset, float scale)
    {
        return false;
    }

    public override bool Import(DataModel model, Graphics g, StyleConfig style, PointF offset, float scale)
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

    public override void Drag(Graphics g, IRefreshable view, ref PointF min, ref PointF max)
    {
    }

    public override IShape Clone()
    {
        return null;
    }

    public override bool CopyTo(IShape shape)
    {
        return false;
    }

    public override void GetSize(ref int width, ref int height)
    {
    }

    public override void Render(Graphics g, IRefreshable view, PointF location, TransformMatrix matrix, EditorHost.MoveMode mode, float scale, PointF origin)
    {
    }

    protected override void CommitEdit()
    {
    }
}
