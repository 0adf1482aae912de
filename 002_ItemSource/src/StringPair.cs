internal struct StringPair
{
	public string First;

	public string Second;

	internal StringPair(string first, string second)
	{
		First = first;
		Second = second;
	}
}
