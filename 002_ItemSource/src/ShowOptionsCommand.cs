sealed class ShowOptionsCommand : ListEntry
{
    protected override void Execute()
    {
        // Same order as the properties command: apply, dialog, RaiseChanged, redraw.
        ItemBase.DisposeSelected(this.owner);
        using (var form = new SettingsForm(this.owner.__nd6b5d523260e7184915dbd85(), this.owner.__nd6b5d523260e7184915dbd85()))
        {
            form.ShowDialog();
            this.owner.__nd6b5d523260e7184915dbd85().RaiseChanged();
            this.owner.cru(EditorHost.ActionKind.app描);
        }
    }
}
