/// <summary>
/// Supplies three small types tied to an EditorHost. ModeSwitchOne and ModeSwitchTwo each apply one
/// Project.PaperLayout mode to owner.cqm when it is attached, otherwise to owner.cqn when that is
/// attached, and do nothing if neither is. Each reports enabled exactly when one of the two is
/// attached and ignores SetEnabled. ConfigLookup passes false and the host's cph item to its
/// check-box base.
/// </summary>
internal sealed class ModeSwitchOne : ListEntry {
    public ModeSwitchOne(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute() {
        if (owner.cqm.IsAttached()) owner.cqm.ApplyMode(Project.PaperLayout.ModeOne);
        else if (owner.cqn.IsAttached()) owner.cqn.ApplyMode(Project.PaperLayout.ModeOne);
    }
    internal override bool GetEnabled() {
        if (owner.cqm.IsAttached()) return true;
        return owner.cqn.IsAttached();
    }
    internal override void SetEnabled(bool a) { }
}

internal sealed class ModeSwitchTwo : ListEntry {
    public ModeSwitchTwo(EditorHost host, string name, int index = -1) : base(host, name, index) { }
    protected override void Execute() {
        if (owner.cqm.IsAttached()) owner.cqm.ApplyMode(Project.PaperLayout.ModeTwo);
        else if (owner.cqn.IsAttached()) owner.cqn.ApplyMode(Project.PaperLayout.ModeTwo);
    }
    internal override bool GetEnabled() {
        if (owner.cqm.IsAttached()) return true;
        return owner.cqn.IsAttached();
    }
    internal override void SetEnabled(bool a) { }
}

internal class ConfigLookup : CheckBoxControlBase {
    public ConfigLookup(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img) : base(false, GetPrimaryFrame(host), caption, font, img) { }
    public static ItemBase GetPrimaryFrame(EditorHost a) { return a.cph; }
}
