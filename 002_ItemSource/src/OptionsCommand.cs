/// <summary>
/// 取込元の選択画面を開くコマンド
/// </summary>
sealed class OptionsCommand : ListEntry
{
    public OptionsCommand(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    /// <summary>
    /// Clears the current selection and calls AccessCheck.hii, then shows the source selector
    /// modally and redraws once it closes, whatever the result.
    /// </summary>
    protected override void Execute()
    {
        // 選択中のものを解除する
        ItemBase.DisposeSelected(owner);
        AccessCheck.hii();

        // 画面を出す
        using (SourceSelectorForm form = new SourceSelectorForm(owner))
        {
            form.ShowDialog();
            owner.cru((EditorHost.ActionKind)3);
        }
    }
}
