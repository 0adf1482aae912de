internal sealed partial class Project
{
	/// <summary>
	/// What a recent-file slot names: a saved document or an expanded drawing.
	/// </summary>
	public enum SlotKind
	{
		Document = 0,
		Drawing = 1,
	}
}
