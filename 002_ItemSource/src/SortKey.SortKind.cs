internal partial struct SortKey
{
	/// <summary>
	/// How a grid cell's label sorts and aligns; Invalid is plain text.
	/// </summary>
	public enum SortKind
	{
		Invalid = 0,
		Numeric = 1,
		RIGHT = 2,
	}
}
