/// <summary>
/// A solid read from the store: four corners and the colour.
/// </summary>
internal sealed class StateRecord : HeaderBase
{
	internal StateProxy Proxy;

	public decimal X1;

	public decimal Y1;

	public decimal X2;

	public decimal Y2;

	public decimal X3;

	public decimal Y3;

	public decimal X4;

	public decimal Y4;

	public uint Color;

	internal StateRecord(StateProxy proxy)
	{
		this.Proxy = proxy;
	}
}
