/// <summary>
/// Keeps the table's sorted order for the given settings from construction and compares two item
/// paths by it, returning 0 whenever that order is null.
/// </summary>
internal sealed class IndexMatcher<TEntry> where TEntry : ViewSettings.IEntry
{
	private int[] order;

	public IndexMatcher(ViewSettings settings, ViewSettings.EntryTable<TEntry> table)
	{
		order = table.GetSortedOrder(settings);
	}

	public int MatchOrdinals(ViewSettings.ItemPath first, ViewSettings.ItemPath second)
	{
		if (order == null)
		{
			return 0;
		}
		return first.bzd(second, order);
	}
}
