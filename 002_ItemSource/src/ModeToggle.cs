internal sealed class ModeToggle : ListEntry
{
    // Methods
    internal override bool GetEnabled() { return base.owner.EditState.IsActive(); }
    /// <summary>
    /// Ignores the value; enabled state follows EditState alone.
    /// </summary>
    internal override void SetEnabled(bool value) { }
    /// <summary>
    /// Rechecks EditState so a stale menu state never raises ToggleMode.
    /// </summary>
    protected override void Execute()
    {
        if (base.owner.EditState.IsActive())
        {
            base.owner.Raise(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.ToggleMode));
        }
    }
}
