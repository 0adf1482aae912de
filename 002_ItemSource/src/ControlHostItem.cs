/*
 * Wraps a CheckBoxControlBase so it can sit in a ToolStrip and be updated through IContentHost,
 * whose members forward to Apply, Item and DisplayKind. Apply sizes the item and the hosted
 * control alike, then relabels it; disposing the item also disposes the hosted control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ControlHostItem : ToolStripControlHost, IContentHost, IDisposable
{
	internal CheckBoxControlBase host;

	internal ControlHostItem(CheckBoxControlBase control, global::System.Drawing.Size size) : base(control)
	{
		this.host = control;
		this.host.Location = new global::System.Drawing.Point(0, 0);
		this.host.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left);
		// Turning AutoSize off keeps the size set next from being recomputed.
		this.AutoSize = false;
		base.Size = size;
		this.host.ApplySize(size);
		base.BackColor = global::System.Drawing.SystemColors.Control;
		base.Disposed += this.OnDisposed;
	}

	public void Apply(string text, global::System.Drawing.Font font, global::System.Drawing.Image image, global::System.Drawing.Size size)
	{
		base.Size = size;
		this.host.ApplySize(size);
		this.host.ApplyLabel(text, font, image);
	}

	public ToolStripItem Item
	{
		get
		{
			return this;
		}
	}

	public string DisplayKind
	{
		get
		{
			return this.host.Caption;
		}
	}

	void IContentHost.UpdateContent(string text, global::System.Drawing.Font font, global::System.Drawing.Image image, global::System.Drawing.Size size)
	{
		this.Apply(text, font, image, size);
	}

	ToolStripItem IContentHost.GetToolItem()
	{
		return this.Item;
	}

	string IContentHost.GetCaption()
	{
		return this.DisplayKind;
	}

	private void OnDisposed(object sender, EventArgs e)
	{
		this.host.Dispose();
		// Once cleared, Apply and DisplayKind must not run after disposal.
		this.host = null;
	}
}
