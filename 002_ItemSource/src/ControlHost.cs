/*
 * Hosts a ToggleButtonControl inside a fixed-size tool strip item and exposes it through
 * IContentHost, whose explicit members just forward to Item, Caption and ApplyContent. Size
 * changes go to both the item and the hosted panel, and the panel is disposed together with the
 * item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ControlHost : ToolStripControlHost, IContentHost, IDisposable
{
    internal ToggleButtonControl HostedPanel;

    internal ControlHost(ToggleButtonControl panel, Size size) : base(panel)
    {
        this.HostedPanel = panel;
        this.HostedPanel.Location = new Point(0, 0);
        this.HostedPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        // AutoSize is turned off so that the explicit size set next is kept rather than recomputed
        // from the panel.
        base.AutoSize = false;
        base.Size = size;
        this.HostedPanel.ApplySize(size);
        this.BackColor = SystemColors.Control;
        this.Disposed += new EventHandler(this.OnDisposed);
    }

    private void OnDisposed(object sender, EventArgs e)
    {
        this.HostedPanel.Dispose();
        this.HostedPanel = null;
    }

    public ToolStripItem Item
    {
        get
        {
            return this;
        }
    }

    public void ApplyContent(string text, Font font, Image image, Size size)
    {
        // The item is resized before the panel so both use the same size before new text, font and
        // image are applied.
        base.Size = size;
        this.HostedPanel.ApplySize(size);
        this.HostedPanel.ApplyContent(text, font, image);
    }

    public string Caption
    {
        get
        {
            return this.HostedPanel.Caption;
        }
    }

    void IContentHost.UpdateContent(string text, Font font, Image image, Size size)
    {
        this.ApplyContent(text, font, image, size);
    }

    ToolStripItem IContentHost.GetToolItem()
    {
        return this.Item;
    }

    string IContentHost.GetCaption()
    {
        return this.Caption;
    }
}
