/// <summary>
/// 属性
/// </summary>
sealed class ShowPropertiesCommand : ListEntry
{
    public ShowPropertiesCommand(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute()
    {
        // Applies the selected item first, before the modal form reads the style config and item
        // sequence.
        ItemBase.DisposeSelected(this.owner);
        using (var form = new SheetEditorForm3(this.owner.GetStyleConfig(), this.owner.GetItemSequence()))
        {
            form.ShowDialog();
            // Raised after every close, whatever the dialog result, and followed by cru(app描).
            this.owner.GetStyleConfig().RaiseChanged();
            this.owner.cru(EditorHost.ActionKind.app描);
        }
    }
}
