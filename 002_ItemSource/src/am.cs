using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Option strip of the text-label tool: the text the next label gets, with the texts used
/// before, and a placement button posted to the running tool while it is enabled.
/// </summary>
internal sealed class am : UserControl, IDisplayState
{
	private const int MaxRecentTexts = 20;
	private readonly EditorHost host;
	private readonly ComboBox textBox;
	private readonly Button placementButton;

	public am(EditorHost host)
	{
		this.host = host;
		this.textBox = new ComboBox();
		this.textBox.DropDownStyle = ComboBoxStyle.DropDown;
		this.placementButton = new Button();
		this.placementButton.Text = "配置";
		this.placementButton.Enabled = false;
		this.placementButton.Click += (sender, e) => this.host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.LabelPlacement));
		this.textBox.TextChanged += (sender, e) => this.host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Refresh));
		this.Controls.Add(this.textBox);
		this.Controls.Add(this.placementButton);
		this.Size = new Size(300, 30);
		this.Relayout();
	}

	/// <summary>
	/// The text the next label gets.
	/// </summary>
	public string jcj()
	{
		return this.textBox.Text;
	}

	/// <summary>
	/// Puts the text at the front of the texts used before and makes it the current one.
	/// </summary>
	public void RememberText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		this.textBox.Items.Remove(text);
		this.textBox.Items.Insert(0, text);
		while (this.textBox.Items.Count > MaxRecentTexts)
		{
			this.textBox.Items.RemoveAt(this.textBox.Items.Count - 1);
		}
		this.textBox.Text = text;
	}

	/// <summary>
	/// Enables or disables the strip's part for the event.
	/// </summary>
	public void __n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo item, bool enabled)
	{
		this.SetEnabledFor(item, enabled);
	}

	/// <summary>
	/// Shows the strip's current state again.
	/// </summary>
	public void __n4684bae880b639ca8476b60d()
	{
		this.Present();
	}

	public void Activate()
	{
		this.placementButton.Enabled = false;
	}

	public bool IsEnabledFor(SelectionEventArgs2.ItemInfo item)
	{
		return item == SelectionEventArgs2.ItemInfo.LabelPlacement && this.placementButton.Enabled;
	}

	public void SetEnabledFor(SelectionEventArgs2.ItemInfo item, bool enabled)
	{
		if (item == SelectionEventArgs2.ItemInfo.LabelPlacement)
		{
			this.placementButton.Enabled = enabled;
		}
	}

	public void SetLevel(float level)
	{
		this.Font = new Font(this.Font.FontFamily, 9f * level);
		this.Relayout();
	}

	public void Relayout()
	{
		int width = Math.Max(this.Width - 90, 60);
		this.textBox.SetBounds(2, 4, width, this.textBox.Height);
		this.placementButton.SetBounds(width + 6, 2, 80, Math.Max(this.Height - 4, 20));
	}

	public void Present()
	{
		this.Relayout();
		this.Invalidate(true);
	}
}
