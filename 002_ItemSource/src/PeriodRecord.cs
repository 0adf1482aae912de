/// <summary>
/// A point read from the store: position (Start, End), temporary-point flag (Days), code (Hours),
/// angle (Rate) and scale (Balance).
/// </summary>
internal sealed class PeriodRecord : HeaderBase
{
	internal PricedRecordWrapper Entry;

	public decimal Start;

	public decimal End;

	public uint Days;

	public uint Hours;

	public decimal Rate;

	public decimal Balance;

	internal PeriodRecord(PricedRecordWrapper entry)
	{
		this.Entry = entry;
	}
}
