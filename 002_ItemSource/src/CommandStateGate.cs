/// <summary>
/// Forwards a command to the owner's cqp panel for the Options item. Execute does nothing unless
/// cqp is shown and enabled for Options, and then raises a SelectionEventArgs2 for Options through
/// owner.crt. GetEnabled applies the same two tests, and SetEnabled ignores its value.
/// </summary>
internal sealed class CommandStateGate : ListEntry
{
    public CommandStateGate(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        if (owner.cqp.IsShown == false)
        {
            return;
        }
        if (owner.cqp.IsEnabledFor(SelectionEventArgs2.ItemInfo.Options) == true)
        {
            owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Options));
        }
    }

    #region Property "Enabled"

    internal override bool GetEnabled()
    {
        if (owner.cqp.IsShown == false)
        {
            return false;
        }
        else
        {
            return owner.cqp.IsEnabledFor(SelectionEventArgs2.ItemInfo.Options);
        }
    }

    internal override void SetEnabled(bool value)
    {
    }

    #endregion
}
