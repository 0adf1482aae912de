/// <summary>
/// When cqo.IsJidofuHenkounoKahi is true, Execute calls cqo.UpdatePageSelection(false); otherwise
/// it clears cqp's checks, but only while cqp is shown. GetEnabled uses the same test, and
/// SetEnabled ignores its argument.
/// </summary>
sealed class ToggleCommand : ListEntry
{
    public ToggleCommand(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        if (this.owner.cqo.IsJidofuHenkounoKahi)
        {
            this.owner.cqo.UpdatePageSelection(false);
        }
        else
        {
            if (this.owner.cqp.IsShown)
            {
                this.owner.cqp.CheckAll(false);
            }
        }
    }

    internal override bool GetEnabled()
    {
        return this.owner.cqo.IsJidofuHenkounoKahi ? true : this.owner.cqp.IsShown;
    }

    internal override void SetEnabled(bool a)
    {
    }
}
