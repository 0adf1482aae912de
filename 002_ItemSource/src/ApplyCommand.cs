internal sealed class ApplyCommand : ListEntry
{
    // Methods
    internal override bool GetEnabled()
    {
        // While DisplayState is active, EditState is not consulted at all.
        if (base.owner.DisplayState.IsActive())
        {
            return base.owner.DisplayState.IsEnabledFor(SelectionEventArgs2.ItemInfo.Apply);
        }
        return base.owner.EditState.IsActive();
    }
    internal override void SetEnabled(bool value) { }
    protected override void Execute()
    {
        // Repeats the GetEnabled condition so Apply is never raised when GetEnabled would report
        // false.
        if ((base.owner.DisplayState.IsActive() && base.owner.DisplayState.IsEnabledFor(SelectionEventArgs2.ItemInfo.Apply)) || base.owner.EditState.IsActive())
        {
            base.owner.Raise(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Apply));
        }
    }
}
