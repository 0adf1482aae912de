/// <summary>
/// A line read from the store: end points (Low, High) and (Open, Close) and the length.
/// </summary>
internal sealed class RateRecord : HeaderBase
{
	internal NodeLink Item;

	public decimal Low;

	public decimal High;

	public decimal Open;

	public decimal Close;

	public decimal Length;

	internal RateRecord(NodeLink item)
	{
		this.Item = item;
	}
}
