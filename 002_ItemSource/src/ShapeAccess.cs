internal class ShapeAccess : ImageButtonControl
{
	/// <summary>
	/// Returns the host's current entry; the host must not be null.
	/// </summary>
	public static ListEntry GetPage(EditorHost host)
	{
		return host.CurrentEntry;
	}
}
