internal sealed class BoundingBoxShape : PolylineShape2 {
    private readonly bool isOuter;
    private readonly bool isMargin;

    /// <summary>
    /// a chooses the outer page bounds instead of the frame's inner bounds. b makes this a margin
    /// frame, and Draw leaves its points unchanged.
    /// </summary>
    public BoundingBoxShape(bool a, bool b = false) : base(new System.Drawing.PointF[4], true, 0, 0) {
        this.isOuter = a;
        this.isMargin = b;
    }

    protected override StyleConfig.CellStyle2 GetCellStyle(IRefreshable a) {
        int index;
        if (isMargin) index = a.GetStyleConfig().MarginWidth;
        else if (this.isOuter) index = a.GetStyleConfig().TitleHeight;
        else index = a.GetStyleConfig().TitleWidth;

        // An index outside the list falls back to entry 0, so CellStyles must not be empty.
        if (index >= 0 && index < a.GetStyleConfig().CellStyles.Count) return a.GetStyleConfig().CellStyles[index];
        return a.GetStyleConfig().CellStyles[0];
    }

    protected override StyleConfig.PenStyle GetPenStyle(IRefreshable a) {
        int index;
        if (isMargin) index = a.GetStyleConfig().MarginHeight;
        else if (this.isOuter) index = a.GetStyleConfig().LineWidth;
        else index = a.GetStyleConfig().BorderWidth;

        // An out-of-range index falls back to entry 0, so PenStyles must not be empty.
        if (index >= 0 && index < a.GetStyleConfig().PenStyles.Count) return a.GetStyleConfig().PenStyles[index];
        return a.GetStyleConfig().PenStyles[0];
    }

    public override bool GetMode() { return true; }

    public override void Draw(Canvas a, IRefreshable c, DrawMode2 d, Vector2 e) {
        if (! isMargin) {
            if (this.isOuter) {
                // The corners go location, then plus width, then plus width and height, then plus
                // height. For bounds (10,20,100,50) that gives (10,20), (110,20), (110,70),
                // (10,70).
                var rcIn = c.GetOuterBounds();
                var size = rcIn.Location;
                var size2 = size;
                size2.X += c.GetOuterBounds().Width;
                var size3 = size2;
                size3.Y += c.GetOuterBounds().Height;
                var size4 = size;
                size4.Y += c.GetOuterBounds().Height;

                GetPoints()[0] = size;
                GetPoints()[1] = size2;
                GetPoints()[2] = size3;
                GetPoints()[3] = size4;
            }
            else {
                var rcIn = c.GetFrame().GetInnerBounds();
                var size = rcIn.Location;
                var size2 = size;
                size2.X += c.GetFrame().GetInnerBounds().Width;
                var size3 = size2;
                size3.Y += c.GetFrame().GetInnerBounds().Height;
                var size4 = size;
                size4.Y += c.GetFrame().GetInnerBounds().Height;

                GetPoints()[0] = size;
                GetPoints()[1] = size2;
                GetPoints()[2] = size3;
                GetPoints()[3] = size4;
            }
        }

        base.Draw(a, c, d, e);
    }
}
