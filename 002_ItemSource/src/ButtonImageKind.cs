/// <summary>
/// What a toolbar button shows: the item's icon from the image list, its text, or a given image.
/// </summary>
internal enum ButtonImageKind
{
	ImageList,
	Text,
	Image
}
