using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Option strip of the image tool: a select button and a load-image button, each posting its
/// event to the running tool while the tool has it enabled.
/// </summary>
internal sealed class ToolbarPanel : UserControl, IDisplayState
{
	private readonly EditorHost host;
	private readonly Button selectButton;
	private readonly Button loadImageButton;

	public ToolbarPanel(EditorHost host)
	{
		this.host = host;
		this.selectButton = new Button();
		this.selectButton.Text = "選択";
		this.selectButton.Enabled = false;
		this.selectButton.Click += (sender, e) => this.host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Select));
		this.loadImageButton = new Button();
		this.loadImageButton.Text = "画像読込";
		this.loadImageButton.Enabled = false;
		this.loadImageButton.Click += (sender, e) => this.host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.LoadImage));
		this.Controls.Add(this.selectButton);
		this.Controls.Add(this.loadImageButton);
		this.Size = new Size(300, 30);
		this.Relayout();
	}

	/// <summary>Resets the strip when another strip takes its place.</summary>
	public void Activate()
	{
		this.selectButton.Enabled = false;
		this.loadImageButton.Enabled = false;
	}

	public bool IsEnabledFor(SelectionEventArgs2.ItemInfo item)
	{
		Button button = this.GetButton(item);
		return button != null && button.Enabled;
	}

	public void SetEnabledFor(SelectionEventArgs2.ItemInfo item, bool enabled)
	{
		Button button = this.GetButton(item);
		if (button != null)
		{
			button.Enabled = enabled;
		}
	}

	public void SetLevel(float level)
	{
		this.Font = new Font(this.Font.FontFamily, 9f * level);
		this.Relayout();
	}

	public void Relayout()
	{
		int height = Math.Max(this.Height - 4, 20);
		this.selectButton.SetBounds(2, 2, 80, height);
		this.loadImageButton.SetBounds(86, 2, 100, height);
	}

	public void Present()
	{
		this.Relayout();
	}

	private Button GetButton(SelectionEventArgs2.ItemInfo item)
	{
		if (item == SelectionEventArgs2.ItemInfo.Select)
		{
			return this.selectButton;
		}
		if (item == SelectionEventArgs2.ItemInfo.LoadImage)
		{
			return this.loadImageButton;
		}
		return null;
	}
}
