using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;
using GrapeCity.Win.ElTabelleSheet.CellType;
using GrapeCity.Win.ElTabelleSheet.Editors;

internal sealed class CellColorEditor : CustomEditor
{
    /// <summary>
    /// Per-cell value read by Draw; it also holds the lazily created brushes and pen between
    /// paints.
    /// </summary>
    internal sealed class CellEditorState
    {
        public bool    Enabled;
        public int     DashCount;
        public float[] DashPattern;
        public CachedColorBrush FillBrush;
        public CachedColorBrush TextBrush;
        public PenSpec OutlinePen;
        public CellEditorState(bool color, float[] dashedLine)
        {
            Enabled = color;
            // -1 means the dash length has not been taken yet: the first line draw replaces it
            // with DashPattern's length, and 0 draws a solid line.
            DashCount  = -1;
            DashPattern = dashedLine;
        }
    }
    #region パブリック メソッド

    /// <summary>
    /// 編集用の要素を描画します。
    /// </summary>
    /// <param name="graphics">Graphics クラスのオブジェクトを指定します。</param>
    /// <param name="clipBounds">描画に使用するクリッピング矩形を指定します。</param>
    /// <param name="cellPackage">描画するパッケージを指定します。</param>
    protected override void Draw(Graphics graphics, Rectangle clipBounds, CellPackage cellPackage)
    {
        CellEditorState wrapper = cellPackage.Value as CellEditorState;

        // Cells whose value is not this state type are left unpainted.
        if (wrapper == null)
        { 
            return;
        }
        if (wrapper.Enabled)
        {
            if (wrapper.FillBrush == null)
            {
                wrapper.FillBrush = new CachedColorBrush(cellPackage.BackColor);
            }
            else
            { 
                wrapper.FillBrush.TintColor = cellPackage.BackColor;
            }

            if (wrapper.TextBrush == null)
            {
                wrapper.TextBrush = new CachedColorBrush(cellPackage.ForeColor);
            }
            else
            {
                wrapper.TextBrush.TintColor = cellPackage.ForeColor;
            }
            
            graphics.FillRectangle(wrapper.FillBrush.GetBrush(), clipBounds);

            string text = "線種表示";
            Size textsize = TextRenderer.MeasureText(graphics, text, cellPackage.Font, clipBounds.Size, TextFormatFlags.LeftAndRightPadding);
            Rectangle adjclipBounds = clipBounds;
            // The label rectangle shrinks to the measured text size and is centered only along an
            // axis where the cell is larger; for example, a cell width of 100 and a text width of
            // 60 move X by 20 and set Width to 60.
            if (adjclipBounds.Width > textsize.Width)
            {
                adjclipBounds.X += (adjclipBounds.Width - textsize.Width) / 2;
                adjclipBounds.Width = textsize.Width;
            }
            if (adjclipBounds.Height > textsize.Height)
            {
                adjclipBounds.Y += (adjclipBounds.Height - textsize.Height) / 2;
                adjclipBounds.Height = textsize.Height;
            }
            graphics.DrawString(text,
                                cellPackage.Font,
                                wrapper.TextBrush.GetBrush(),
                                adjclipBounds);
            return;
        }

        if (wrapper.FillBrush == null)
        {
            wrapper.FillBrush = new CachedColorBrush(cellPackage.BackColor);
        }
        else
        {
            wrapper.FillBrush.TintColor = cellPackage.BackColor;
        }

        if (wrapper.OutlinePen == null)
        {
            // The pen is created once, width 3 with flat caps; later draws only update its color.
            wrapper.OutlinePen = new PenSpec(cellPackage.ForeColor, 3.0f);
            wrapper.OutlinePen.SetDashCap(System.Drawing.Drawing2D.DashCap.Flat);
            wrapper.OutlinePen.SetStartCap(System.Drawing.Drawing2D.LineCap.Flat);
            wrapper.OutlinePen.SetEndCap(System.Drawing.Drawing2D.LineCap.Flat);
        }
        else
        {
            wrapper.OutlinePen.Color = cellPackage.ForeColor;
        }

        float[] pat = null;
        if (wrapper.DashPattern != null && wrapper.DashCount != 0)
        {
            if (wrapper.DashCount < 0)
            {
                wrapper.DashCount = wrapper.DashPattern.Length;
            }
            pat = new float[wrapper.DashCount];
            for (int i = 0; i < wrapper.DashCount; i++)
            {
                // Each dash entry is divided by 3, the pen width set above; for example, a pattern
                // {6,3} becomes {2,1}. A null pattern or a DashCount of 0 leaves pat null, giving
                // a solid line.
                pat[i] = wrapper.DashPattern[i] / 3;
            }
        }

        wrapper.OutlinePen.SetDashPattern(pat);
        
        graphics.FillRectangle(wrapper.FillBrush.GetBrush(), clipBounds);
        // The line runs across the vertical middle of the cell, inset 2 pixels at each side.
        graphics.DrawLine(wrapper.OutlinePen.GetCachedPen(),
                          clipBounds.Left + 2, clipBounds.Top + clipBounds.Height / 2,
                          clipBounds.Right - 2, clipBounds.Top + clipBounds.Height / 2);
    }
    #endregion

    /// <summary>
    /// Returns a fresh editor; all per-cell drawing state lives in CellEditorState, not in the
    /// editor.
    /// </summary>
    public override object Clone()
    {
        CellColorEditor retval = new CellColorEditor();
        return retval;
    }

}
