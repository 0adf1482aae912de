/// <summary>
/// Menu entry that, while the owner's cqm is attached, is enabled exactly when cqm reports Apply as
/// enabled, and otherwise is enabled when cqn is attached. Execute sends an Apply
/// SelectionEventArgs2 to owner.crt under either condition, and SetEnabled ignores its value.
/// </summary>
internal sealed class ApplyCommand : ListEntry
{
    public ApplyCommand(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    // Methods
    internal override bool GetEnabled()
    {
        if (base.owner.cqm.IsAttached())
        {
            return base.owner.cqm.IsEnabledFor(SelectionEventArgs2.ItemInfo.Apply);
        }
        return base.owner.cqn.IsAttached();
    }
    internal override void SetEnabled(bool value) { }
    protected override void Execute()
    {
        if ((base.owner.cqm.IsAttached() && base.owner.cqm.IsEnabledFor(SelectionEventArgs2.ItemInfo.Apply)) || base.owner.cqn.IsAttached())
        {
            base.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Apply));
        }
    }
}
