/// <summary>
/// List entry that calls cqo.UpdatePageSelection(true) when cqo.IsJidofuHenkounoKahi holds, else
/// cqp.CheckAll(true) if cqp is shown; GetEnabled mirrors these conditions, and SetEnabled ignores
/// its value.
/// </summary>
internal sealed class ApplyOptionsState : ListEntry
{
	public ApplyOptionsState(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		if (owner.cqo.IsJidofuHenkounoKahi)
		{
			owner.cqo.UpdatePageSelection(true);
		}
		else if (owner.cqp.IsShown)
		{
			owner.cqp.CheckAll(true);
		}
	}

	internal override bool GetEnabled()
	{
		if (!owner.cqo.IsJidofuHenkounoKahi)
		{
			return owner.cqp.IsShown;
		}
		return true;
	}

	internal override void SetEnabled(bool value)
	{
	}
}
