internal sealed class StatusCommand : ListEntry
{
    protected override void GetEnabled() {
        // Runs before akl, so the selection is cleared on every outcome.
        ItemBase.DisposeSelected(this.owner);
        switch (this.owner.__nd6b5d523260e7184915dbd85().akl(true, false))
        {
        case ActionKind.SucceedMessageShown: return;
        case ActionKind.GlobalCancelButtonClicked: System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622425841), StringResourceLoader.LookupString(-622425790), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk); return;
        // InfoButtonClicked shares the default branch: it and any unlisted outcome show the error
        // message with the Hand icon.
        case ActionKind.InfoButtonClicked:
        default: System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622425769), StringResourceLoader.LookupString(-622425718), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); return;
        // A failed access check runs only csd; cru runs only after the check passes.
        case ActionKind.ForegroundTabChanged: if (!AccessCheck.jqw()) { this.owner.csd(); return; } this.owner.cru(EditorHost.ActionKind.SucceedMessageShown); return;
        }
    }
}

internal class EpkSelector : ToggleButtonControl
{
    public static ContainerItemBase SelectEpk(EditorHost host) => host.cpc.epk;
}

internal class EplSelector : ToggleButtonControl
{
    public static ContainerItemBase SelectEpl(EditorHost host) => host.cpc.epl;
}

internal class KeySelector : CheckBoxControlBase
{
    public static ItemBase SelectKey(EditorHost host) => host.cpk;
}
