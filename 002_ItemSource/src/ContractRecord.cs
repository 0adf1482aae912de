/// <summary>
/// A dimension read from the store: its line (PrimaryRate), text (Summary), shown flag (Flags),
/// two extension lines and four points.
/// </summary>
internal sealed class ContractRecord : HeaderBase
{
	internal RecordWrapper Wrapper;

	public RateRecord PrimaryRate;

	public PricingRecord Summary;

	public ushort Flags;

	public RateRecord SecondaryRate;

	public RateRecord TertiaryRate;

	public PeriodRecord StartPeriod;

	public PeriodRecord EndPeriod;

	public PeriodRecord NextPeriod;

	public PeriodRecord LastPeriod;

	internal ContractRecord(RecordWrapper wrapper)
	{
		this.Wrapper = wrapper;
	}
}
