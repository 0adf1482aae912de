/*
 * Draws a small X at Position plus an offset when the handle is visible and the view is zoomed in
 * enough, and otherwise takes no part in editing. Hit, intersection and containment tests report
 * false; loading, saving, import and copy report failure; Clone returns null; and Validate reports
 * success.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class PointHandle2 : ComponentBase
{
    // Fields
    private PenSpec pen;
    /// <summary>
    /// Document coordinates; Attach adds the offset and converts the result to view pixels.
    /// </summary>
    public PointF Position;
    public PointHandle2(PointF position)
    {
        Position = position;
    }

    public override string ToString()
    {
        return StringResourceLoader.LookupString(-622426613);
    }
    public override ShapeKind GetKind() { return ShapeKind.Crosshair; }
    protected override void ReleaseResources() { base.ReleaseResources(); }

    public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 drawMode, Vector2 offset)
    {
        if (this.IsVisible())
        {
            float num = view.Viewport.GetFitScale();
            Size size = view.Viewport.GetViewSize();
            // Nothing is drawn once the fit scale reaches a two-hundredth of the view width, so an
            // 800-pixel-wide view stops drawing at scale 4.
            if (num >= (((float)size.Width) / 200f))
            {
                return;
            }
            StyleConfig config = view.Style;
            // One PenSpec is created on the first draw and then reused, with its color refreshed
            // from the secondary fill on each call.
            if (this.pen == null)
            {
                this.pen = new PenSpec(config.SecondaryStyle.FillColor, 2f);
            }
            else
            {
                this.pen.SetColorAndWidth(config.SecondaryStyle.FillColor, 2f);
            }
            Point point = canvas.GetTransform().ToRoundedViewPoint(new PointF(this.Position.X + offset.GetX(), this.Position.Y + offset.GetY()));
            Point point2 = point;
            // The lines run from (x+3, y+3) to (x-3, y-3), then from (x-3, y+3) to (x+3, y-3),
            // forming an X that spans 6 pixels each way.
            point.X += 3;
            point.Y += 3;
            point2.X -= 3;
            point2.Y -= 3;
            canvas.DrawLine(this.pen, point, point2, false);
            point.X -= 6;
            point2.X += 6;
            canvas.DrawLine(this.pen, point, point2, false);
        }
    }

    public override bool HitTest(Graphics g, IRefreshable view, Point point, PointF location, float tolerance)
    {
        return false;
    }

    public override bool Intersects(Graphics g, IRefreshable view, Vector2 start, Vector2 end, PointF origin, Vector2 otherStart, Vector2 otherEnd, PointF otherOrigin)
    {
        return false;
    }

    public override bool IsInside(Graphics g, IRefreshable view, Rectangle rectangle, RectangleF area)
    {
        return false;
    }

    public override bool LoadXml(XmlNode node, StyleConfig config, Dictionary<int, string> map)
    {
        return false;
    }

    public override bool SaveXml(XmlNode node, StyleConfig config, Dictionary<int, string> map)
    {
        return false;
    }

    public override bool ReadBinary(Stream stream, StyleConfig config, ExportFormat format, float scale, int version)
    {
        return false;
    }

    public override bool WriteBinary(Stream stream, StyleConfig config, ExportFormat format, PointF origin, float scale)
    {
        return false;
    }

    public override bool Import(DataModel model, Graphics g, StyleConfig config, PointF origin, float scale)
    {
        return false;
    }

    public override bool Validate(StyleConfig config)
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

    public override void GetSize(ref int first, ref int second)
    {
    }

    public override void Render(Graphics g, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode moveMode, float angle, PointF center)
    {
    }

    protected override void CommitEdit()
    {
    }
}
