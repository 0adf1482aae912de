using System.Drawing;

/// <summary>
/// A toolbar button control: its size, position, caption and content.
/// </summary>
internal interface IImageButton
{
	Size GetSize();
	void SetItemSize(Size size);
	Point GetLocation();
	void SetItemLocation(Point location);
	string GetCaption();
	ButtonImageKind GetImageKind();
	/// <summary>
	/// True when the item has an icon in the image list.
	/// </summary>
	bool CanUseDefault();
	void SetContent(string caption, Font font, Image image);
}
