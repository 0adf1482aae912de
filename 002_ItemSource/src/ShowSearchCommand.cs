/// <summary>
/// Shows SheetEditorForm2 modally for the owner and its cqy active value, then calls cru(app描); no
/// selected item is applied beforehand.
/// </summary>
sealed class ShowSearchCommand : ListEntry
{
    public ShowSearchCommand(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        using (var form = new SheetEditorForm2(this.owner, this.owner.cqy.GetActiveValue()))
        {
            form.ShowDialog();
            this.owner.cru(EditorHost.ActionKind.app描);
        }
    }
}
