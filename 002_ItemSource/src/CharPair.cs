/// <summary>
/// Holds two characters in public mutable fields that the constructor fills.
/// </summary>
internal sealed class CharPair
{
	public CharPair(char first, char second)
	{
		this.First = first;
		this.Second = second;
	}

	public char First;

	public char Second;
}
