/// <summary>
/// Applies the selected item through ItemBase.DisposeSelected, shows SettingsForm modally, then
/// raises the style config's change and calls cru(app描) however the dialog was closed.
/// </summary>
sealed class ShowOptionsCommand : ListEntry
{
    public ShowOptionsCommand(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute()
    {
        ItemBase.DisposeSelected(this.owner);
        using (var form = new SettingsForm(this.owner.GetStyleConfig(), this.owner.GetItemSequence()))
        {
            form.ShowDialog();
            this.owner.GetStyleConfig().RaiseChanged();
            this.owner.cru(EditorHost.ActionKind.app描);
        }
    }
}
