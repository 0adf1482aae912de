using System.Windows.Forms;

/// <summary>
/// Import of a CAD drawing file chosen by the user into the document.
/// </summary>
internal static class ConversionService
{
	/// <summary>
	/// Asks for a file and expands it into a cleared layer tree. Cancelled when no file is chosen;
	/// on failure message names the file and the drawing keeps its previous file path.
	/// </summary>
	public static ActionKind PickFileAndConvert(EditorHost host, out string message)
	{
		message = null;
		ItemSequence drawing = host.GetItemSequence();
		string previousPath = drawing.FilePath;
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			dialog.CheckFileExists = true;
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return ActionKind.Cancelled;
			}
			drawing.FilePath = dialog.FileName;
		}
		ActionKind result = drawing.akl(false, true);
		if (result != ActionKind.Succeeded)
		{
			message = string.Format(StringResourceLoader.LookupString(-622454012), drawing.FilePath);
			drawing.FilePath = previousPath;
		}
		return result;
	}
}
