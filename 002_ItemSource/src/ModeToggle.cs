/// <summary>
/// Menu entry that is enabled only while the owner's cqn is attached; Execute then sends a
/// ToggleMode SelectionEventArgs2 to owner.crt, and SetEnabled ignores its value.
/// </summary>
internal sealed class ModeToggle : ListEntry
{
    public ModeToggle(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    // Methods
    internal override bool GetEnabled() { return base.owner.cqn.IsAttached(); }
    internal override void SetEnabled(bool value) { }
    protected override void Execute()
    {
        if (base.owner.cqn.IsAttached())
        {
            base.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.ToggleMode));
        }
    }
}
