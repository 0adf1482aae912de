/*
 * List entry that, after AccessCheck.hii and a passing owner.cry(), disposes the owner's selected
 * items and reports failure of owner.jgi() in a message box.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed class ValidateDocumentAction : ListEntry
{
    public ValidateDocumentAction(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        AccessCheck.hii();

        if (!owner.cry()) return;

        ItemBase.DisposeSelected(owner);

        if (!owner.jgi())
        {
            MessageBox.Show(StringResourceLoader.LookupString(-622453265), StringResourceLoader.LookupString(-622460422), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        // Runs whether or not the box was shown, so the style change and cru notice always follow.
        owner.GetStyleConfig().RaiseChanged();
        owner.cru(EditorHost.ActionKind.ail);
    }
}
