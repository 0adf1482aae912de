internal sealed class ApplyOptionsState : ListEntry
{
	protected override void Execute()
	{
		if (owner.PrimaryItem.IsAvailable())
		{
			owner.PrimaryItem.SetActive(true);
		}
		else if (owner.SecondaryItem.IsAvailable())
		{
			owner.SecondaryItem.SetActive(true);
		}
	}

	/// <summary>
	/// Enabled exactly when Execute would activate one of the items; primary takes precedence.
	/// </summary>
	internal override bool GetEnabled()
	{
		if (!owner.PrimaryItem.IsAvailable())
		{
			return owner.SecondaryItem.IsAvailable();
		}
		return true;
	}

	internal override void SetEnabled(bool value)
	{
	}
}
