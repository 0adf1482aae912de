/*
 * A GcMultiRow grid that can process a window message handed in from outside as if the message
 * were sent to it, and that skips default handling of mouse wheel messages.
 */
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

internal sealed class MultiRowGrid : GcMultiRow
{
    /// <summary>
    /// 外部から動かせる
    /// </summary>
    public void ForwardToHandle(ref Message m)
    {
        // Focuses the grid and retargets the message to its own handle before dispatching it.
        this.Select();
        m.HWnd = this.Handle;
        this.WndProc(ref m);
    }
    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
    }
    /// <summary>
    /// マウスホイールの既定処理を行わない
    /// </summary>
    /// <param name="m"></param>
    protected override void DefWndProc(ref Message m)
    {
        if (m.Msg == 0x20A /* WM_MOUSEWHEEL */ ) return;
        base.DefWndProc(ref m);
    }
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
    }
}
