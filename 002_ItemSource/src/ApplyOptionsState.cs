internal sealed class ApplyOptionsState : ListEntry
{
	public ApplyOptionsState(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		if (owner.cqo.IsAvailable())
		{
			owner.cqo.SetActive(true);
		}
		else if (owner.cqp.IsAvailable())
		{
			owner.cqp.SetActive(true);
		}
	}

	/// <summary>
	/// Enabled exactly when Execute would activate one of the items; primary takes precedence.
	/// </summary>
	internal override bool GetEnabled()
	{
		if (!owner.cqo.IsAvailable())
		{
			return owner.cqp.IsAvailable();
		}
		return true;
	}

	internal override void SetEnabled(bool value)
	{
	}
}
