/// <summary>
/// Supplies a four-point outline shape whose pen, cell style and corners depend on two constructor
/// flags: margin, outer or inner. Each role reads its own pair of integers from a.Style and uses
/// them as indexes into CellStyles and PenStyles. An index that is negative or past the end falls
/// back to entry 0, so an index of 7 with five pen styles yields PenStyles[0]. Before the base
/// Attach runs, the outer role copies the viewport's page bounds into the four points, and the
/// inner role copies its view bounds. The points go in the order Location, Location plus width,
/// plus width and height, then plus height alone. The margin role leaves the points as they are,
/// and GetMode reports true for every role.
/// </summary>
internal sealed class BoundingBoxShape : PolylineShape2 {
    private readonly bool isOuter;
    private readonly bool isMargin;

    public BoundingBoxShape(bool a, bool b = false) : base(new System.Drawing.PointF[4], true, 0, 0) {
        this.isOuter = a;
        this.isMargin = b;
    }

    protected override StyleConfig.CellStyle2 GetCellStyle(IRefreshable a) {
        int index;
        if (isMargin) index = a.Style.MarginWidth;
        else if (this.isOuter) index = a.Style.TitleHeight;
        else index = a.Style.TitleWidth;

        if (index >= 0 && index < a.Style.CellStyles.Count) return a.Style.CellStyles[index];
        return a.Style.CellStyles[0];
    }

    protected override StyleConfig.PenStyle GetPenStyle(IRefreshable a) {
        int index;
        if (isMargin) index = a.Style.MarginHeight;
        else if (this.isOuter) index = a.Style.LineWidth;
        else index = a.Style.BorderWidth;

        if (index >= 0 && index < a.Style.PenStyles.Count) return a.Style.PenStyles[index];
        return a.Style.PenStyles[0];
    }

    public override bool GetMode { get { return true; } }

    public override void Attach(Canvas a, IRefreshable c, DrawMode2 d, Vector2 e) {
        if (! isMargin) {
            if (this.isOuter) {
                var rcIn = c.Viewport.GetPageBounds();
                var size = rcIn.Location;
                var size2 = size;
                size2.X += c.Viewport.GetPageBounds().Width;
                var size3 = size2;
                size3.Y += c.Viewport.GetPageBounds().Height;
                var size4 = size;
                size4.Y += c.Viewport.GetPageBounds().Height;

                GetPoints()[0] = size;
                GetPoints()[1] = size2;
                GetPoints()[2] = size3;
                GetPoints()[3] = size4;
            }
            else {
                var rcIn = c.Viewport.GetViewBounds();
                var size = rcIn.Location;
                var size2 = size;
                size2.X += c.Viewport.GetViewBounds().Width;
                var size3 = size2;
                size3.Y += c.Viewport.GetViewBounds().Height;
                var size4 = size;
                size4.Y += c.Viewport.GetViewBounds().Height;

                GetPoints()[0] = size;
                GetPoints()[1] = size2;
                GetPoints()[2] = size3;
                GetPoints()[3] = size4;
            }
        }

        base.Attach(a, c, d, e);
    }
}
