using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A toolbar item that hosts a button control.
/// </summary>
internal interface IContentHost : IDisposable
{
	void UpdateContent(string text, Font font, Image image, Size size);
	ToolStripItem GetToolItem();
	string GetCaption();
}
