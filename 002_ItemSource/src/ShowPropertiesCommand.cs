/// <summary>
/// 属性
/// </summary>
sealed class ShowPropertiesCommand : ListEntry
{
    protected override void Execute()
    {
        // The selected item is applied before the dialog opens. RaiseChanged and a redraw run
        // after it closes, whatever the result.
        ItemBase.DisposeSelected(this.owner);
        using (var form = new SheetEditorForm3(this.owner.__nd6b5d523260e7184915dbd85(), this.owner.__nd6b5d523260e7184915dbd85()))
        {
            form.ShowDialog();
            this.owner.__nd6b5d523260e7184915dbd85().RaiseChanged();
            this.owner.cru(EditorHost.ActionKind.app描);
        }
    }
}
