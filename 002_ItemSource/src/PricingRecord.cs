/// <summary>
/// A text read from the store: start point (Minimum, Maximum), end point, style code (Count),
/// character width (Spread), height (Weight) and spacing (Discount), angle in degrees (Premium),
/// font name (Code) and text (Label).
/// </summary>
internal sealed class PricingRecord : HeaderBase
{
	internal PayloadLink Payload;

	public decimal Minimum;

	public decimal Maximum;

	public decimal EndX;

	public decimal EndY;

	public uint Count;

	public decimal Spread;

	public decimal Weight;

	public decimal Discount;

	public decimal Premium;

	public string Code;

	public string Label;

	internal PricingRecord(PayloadLink payload)
	{
		this.Payload = payload;
	}
}
