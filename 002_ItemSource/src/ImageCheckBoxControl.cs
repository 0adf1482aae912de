using System.Windows.Forms;

internal class ImageCheckBoxControl : CheckBoxControlBase
{
	/// <summary>
	/// Returns the host's SelectedItem without any checks.
	/// </summary>
	public static ItemBase GetHost(EditorHost host)
	{
		return host.SelectedItem;
	}
}
