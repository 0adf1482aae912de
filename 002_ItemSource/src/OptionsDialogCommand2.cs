/*
 * Opens a modal SheetMappingForm after ItemBase.DisposeSelected, then raises the style-config
 * change and redraws everything; the finally block disposes the form even if those steps throw.
 */
using System.Windows.Forms;

internal sealed class OptionsDialogCommand2 : ListEntry
{
    public OptionsDialogCommand2(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute()
    {
        ItemBase.DisposeSelected(this.owner);
        SheetMappingForm tagDialog = new SheetMappingForm(true, this.owner);

        try
        {
            tagDialog.ShowDialog();
            owner.GetStyleConfig().RaiseChanged();
            owner.cru(EditorHost.ActionKind.RedrawAll);
        }
        finally
        {
            tagDialog.Dispose();
        }
    }
}
