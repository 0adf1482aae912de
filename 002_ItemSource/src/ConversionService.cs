using System.IO;
using System.Windows.Forms;

/// <summary>
/// Import of a CAD drawing file into the document: the file is read into an ArrayBackedStore and
/// PageLayoutBuilder turns it into layers and shapes.
/// </summary>
internal static class ConversionService
{
	/// <summary>
	/// Asks for a file and imports it. Cancelled when no file is chosen; Failed with message set
	/// when the file cannot be read or built.
	/// </summary>
	public static ActionKind PickFileAndConvert(EditorHost host, out string message)
	{
		message = null;
		string path;
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			dialog.CheckFileExists = true;
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return ActionKind.Cancelled;
			}
			path = dialog.FileName;
		}
		ArrayBackedStore store = new ArrayBackedStore();
		if (store.LookupWithFlag(path, false, null) != 0 || !store.IsReady())
		{
			message = string.Format(StringResourceLoader.LookupString(-622454012), path);
			return ActionKind.Failed;
		}
		string title = Path.GetFileNameWithoutExtension(path);
		using (PageLayoutBuilder builder = new PageLayoutBuilder(store, host, title))
		{
			if (!builder.BuildDocument(title, out message))
			{
				return ActionKind.Failed;
			}
		}
		return ActionKind.Succeeded;
	}
}
