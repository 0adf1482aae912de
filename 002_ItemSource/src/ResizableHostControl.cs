/*
 * Hosts a tree panel in a tool strip at a size the host sets itself. Width changes reach both
 * panel and host at once. Height changes are stored and applied on the next timer tick, so a later
 * call before that tick replaces the earlier height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ResizableHostControl : ToolStripControlHost {
    private ProjectTreePanel panel;

    private EditorHost host;

    private Timer resizeTimer;

    private int pendingHeight;

    public ResizableHostControl(EditorHost editorHost, ProjectTreePanel treePanel) : base(treePanel) {
        panel = treePanel;
        host = editorHost;
        panel.Location = new Point(0, 0);
        panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        Size = panel.Size;
        AutoSize = false;
        BackColor = Control.DefaultBackColor;
        panel.SetDockState(this);
        resizeTimer = new Timer();
        resizeTimer.Tick += new EventHandler(this.OnResizeTimerTick);
    }

    public void ScheduleResize(int height) {
        if(resizeTimer != null) {
            pendingHeight = height;
            // A 1 ms interval defers the height change until the UI thread handles the next timer
            // message, after the current call has returned.
            resizeTimer.Interval = 1;
            resizeTimer.Start();
        }
    }

    public void SetHostWidth(int width) {
        panel.SetPanelWidth(width);
        Width = width;
    }

    /// <summary>
    /// The strip lays the host out at its set size, not at the tree panel's measured size.
    /// </summary>
    public override Size GetPreferredSize(Size constrainingSize) {
        return Size;
    }

    public int GetHostWidth() {
        return Width;
    }

    private void OnResizeTimerTick(object sender, EventArgs e) {
        resizeTimer.Stop();
        // Zero means nothing is pending, so a height of zero or below is never applied.
        if(pendingHeight > 0) {
            panel.SetPanelHeight(pendingHeight);
            Height = pendingHeight;
            pendingHeight = 0;
        }
    }
}
