/*
 * Centers the host on its jfx shapes after AccessCheck.hii. It does nothing when jgl returns true;
 * otherwise it uses the middle of the shapes' bounds when jgj is false, or the host's jfw point
 * when jgj is true.
 */
using System.Drawing;

sealed class ZoomToFitCommand : ListEntry
{
    public ZoomToFitCommand(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        AccessCheck.hii();

        if (this.owner.jgl()) { return; }

        if (!this.owner.jgj())
        {
            // Min starts at MaxValue and max at MinValue, so any shape's bounds replace them; with
            // no shapes the two corners stay crossed.
            PointF 最小左下 = new PointF(float.MaxValue, float.MaxValue);
            PointF 最大右上 = new PointF(float.MinValue, float.MinValue);
            using (var a = this.owner.CreateGraphics())
            {
                foreach (IShape shape in this.owner.jfx())
                {
                    shape.Drag(a, this.owner, ref 最小左下, ref 最大右上);
                }
            }
            // 対象図形がなかったら抜ける
            if (最小左下.X <= 最大右上.X && 最小左下.Y <= 最大右上.Y)
            {
                // Example: bounds from (10, 0) to (30, 40) give the center (20, 20).
                this.owner.crt(this.owner.jfx(), new PointF((最小左下.X + 最大右上.X) / 2, (最小左下.Y + 最大右上.Y) / 2), false);
            }
        }
        else
        {
            this.owner.crt(this.owner.jfx(), this.owner.jfw(), false);
        }
    }
}
