using System.Runtime.CompilerServices;

internal class WindowLocator : CheckBoxControlBase
{
	/// <summary>
	/// A null host throws here; the owner item is returned unchanged.
	/// </summary>
	public static ItemBase GetOwnerWindow(EditorHost host)
	{
		return host.OwnerItem;
	}
}
