internal sealed partial class ViewSettings
{
	/// <summary>
	/// The three header tables: title (columns), subtitle (pages) and footer (series).
	/// </summary>
	public enum SeriesKind
	{
		Column = 0,
		BCEI = Column,
		Page = 1,
		BCCD = Page,
		Series = 2,
	}
}
