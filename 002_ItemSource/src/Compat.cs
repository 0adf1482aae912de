internal sealed class ModeSwitchOne : ListEntry {
    protected override void Execute() {
        // The first view takes precedence; the second view is switched only when the first is
        // hidden.
        if (owner.FirstView.IsVisible()) owner.FirstView.SetLayout(Project.PaperLayout.ModeOne);
        else if (owner.SecondView.IsVisible()) owner.SecondView.SetLayout(Project.PaperLayout.ModeOne);
    }
    /// <summary>
    /// Enabled whenever either view is visible, which is the same condition under which Execute can
    /// switch a layout.
    /// </summary>
    internal override bool GetEnabled() {
        if (owner.FirstView.IsVisible()) return true;
        return owner.SecondView.IsVisible();
    }
    internal override void SetEnabled(bool a) { }
}

internal sealed class ModeSwitchTwo : ListEntry {
    protected override void Execute() {
        if (owner.FirstView.IsVisible()) owner.FirstView.SetLayout(Project.PaperLayout.ModeTwo);
        else if (owner.SecondView.IsVisible()) owner.SecondView.SetLayout(Project.PaperLayout.ModeTwo);
    }
    internal override bool GetEnabled() {
        if (owner.FirstView.IsVisible()) return true;
        return owner.SecondView.IsVisible();
    }
    internal override void SetEnabled(bool a) { }
}

internal class ConfigLookup : CheckBoxControlBase {
    public static ItemBase GetPrimaryFrame(EditorHost a) { return a.PrimaryFrame; }
}
