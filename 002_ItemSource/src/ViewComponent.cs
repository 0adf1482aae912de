internal sealed class ViewComponent : ListEntry
{
	public ViewComponent(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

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
