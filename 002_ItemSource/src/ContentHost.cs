/*
 * Hosts an ImageButtonControl inside a tool strip so the button can sit among other tool strip
 * items, keeping the host's size and the button's size in step whenever either is set. The
 * IContentHost members forward to the public methods, and disposing the host also disposes the
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ContentHost : ToolStripControlHost, IContentHost, IDisposable
{
    internal ContentHost(ImageButtonControl control, Size size) : base(control)
    {
        this.hostControl = control;
        this.hostControl.Location = new Point(0, 0);
        this.hostControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
        // AutoSize is turned off so the size given here stays in force instead of being recomputed
        // from the hosted control.
        base.AutoSize = false;
        base.Size = size;
        this.hostControl.SetButtonSize(size);
        base.BackColor = SystemColors.Control;
        base.Disposed += new EventHandler(this.OnHostDisposed);
    }

    public void UpdateAppearance(string text, Font font, Image image, Size size)
    {
        base.Size = size;
        this.hostControl.SetButtonSize(size);
        this.hostControl.ApplyAppearance(text, font, image);
    }

    public ToolStripItem AsToolStripItem()
    {
        return this;
    }

    void IContentHost.UpdateContent(string text, Font font, Image image, Size size)
    {
        this.UpdateAppearance(text, font, image, size);
    }

    ToolStripItem IContentHost.GetToolItem()
    {
        return this.AsToolStripItem();
    }

    public string GetCaption()
    {
        return this.hostControl.GetCaption();
    }

    private void OnHostDisposed(object sender, EventArgs e)
    {
        this.hostControl.Dispose();
        this.hostControl = null;
    }

    internal ImageButtonControl hostControl;
}
