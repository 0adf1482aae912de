using System.Windows.Forms;

internal sealed class OptionsDialogCommand2 : ListEntry
{
    protected override void Execute()
    {
        // Runs before the dialog opens.
        ItemBase.DisposeSelected(this.owner);
        SheetMappingForm tagDialog = new SheetMappingForm(true, this.owner);

        try
        {
            tagDialog.ShowDialog();
            // Runs after the dialog closes, whatever its result.
            owner.__nd6b5d523260e7184915dbd85().aon();
            owner.cru(EditorHost.ActionKind.RedrawAll);
        }
        finally
        {
            // The dialog is disposed even if showing it throws.
            tagDialog.Dispose();
        }
    }
}
