internal sealed class ViewComponent : ListEntry
{
	protected override void Execute()
	{
		owner.jgc();
	}

	internal override bool GetEnabled()
	{
		return base.GetEnabled();
	}

	internal override void SetEnabled(bool value)
	{
		base.SetEnabled(value);
	}
}
