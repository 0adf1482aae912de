using System;
using System.Drawing;

/// <summary>
/// Undo record for a paper-size change: Release applies the new size, Undo puts the old one back.
/// </summary>
internal sealed class ThumbnailSizer : IDisposable, IRenderSink
{
	private readonly Size oldSize;

	private readonly Size newSize;

	public ThumbnailSizer(Size oldSize, Size newSize)
	{
		this.oldSize = oldSize;
		this.newSize = newSize;
	}

	public void Dispose()
	{
	}

	public bool GetMergeable()
	{
		return false;
	}

	public void Undo(EditorHost host)
	{
		ApplySize(host, oldSize);
	}

	public void Release(EditorHost host)
	{
		ApplySize(host, newSize);
	}

	private static void ApplySize(EditorHost host, Size size)
	{
		StyleConfig style = host.GetStyleConfig();
		style.PageSize = size;
		// The drawing's paper, which the view frames.
		host.GetDocument().SetViewSize(size);
		style.SetHidden(true);
		style.AddFlags(StyleConfig.StyleFlags.PaperSize);
		style.RaiseChanged();
	}
}
