/// <summary>
/// Disposes the owner's selected items, runs the owner's item sequence and reports its outcome in
/// message boxes, while the three selector classes each bind a toggle or checkbox control to one
/// item taken from the editor host. Each selector gets its item through a static method because the
/// item is needed inside the base-constructor call, before the instance exists.
/// </summary>
internal sealed class StatusCommand : ListEntry
{
    public StatusCommand(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute() {
        ItemBase.DisposeSelected(this.owner);
        switch (this.owner.GetItemSequence().akl(true, false))
        {
        case ActionKind.SucceedMessageShown: return;
        case ActionKind.GlobalCancelButtonClicked: System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622425841), StringResourceLoader.LookupString(-622425790), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk); return;
        // InfoButtonClicked falls through to the default, so it shows the same error box as any
        // unlisted result.
        case ActionKind.InfoButtonClicked:
        default: System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622425769), StringResourceLoader.LookupString(-622425718), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); return;
        // When the access check fails, only csd runs; otherwise cru is called with
        // SucceedMessageShown.
        case ActionKind.ForegroundTabChanged: if (!AccessCheck.jqw()) { this.owner.csd(); return; } this.owner.cru(EditorHost.ActionKind.SucceedMessageShown); return;
        }
    }
}

internal class EpkSelector : ToggleButtonControl
{
    public EpkSelector(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, SelectEpk(host), caption, font, img)
    {
    }

    public static ContainerItemBase SelectEpk(EditorHost host) => host.Tools.lineTool;
}

internal class EplSelector : ToggleButtonControl
{
    public EplSelector(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, SelectEpl(host), caption, font, img)
    {
    }

    public static ContainerItemBase SelectEpl(EditorHost host) => host.Tools.arcTool;
}

internal class KeySelector : CheckBoxControlBase
{
    public KeySelector(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, SelectKey(host), caption, font, img)
    {
    }

    public static ItemBase SelectKey(EditorHost host) => host.cpk;
}
