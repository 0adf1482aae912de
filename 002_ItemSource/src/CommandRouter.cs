/// <summary>
/// Runs a command on the owner's cqm member, or on cqn when cqm is not attached: it applies a
/// default Project.PaperLayout mode to the first one attached and does nothing when neither is. It
/// is enabled while either is attached, and SetEnabled ignores the value it is given.
/// </summary>
internal sealed class CommandRouter : ListEntry
{
    public CommandRouter(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        if (owner.cqm.IsAttached())
        {
            owner.cqm.ApplyMode(default(Project.PaperLayout));
            return;
        }
        if (owner.cqn.IsAttached())
        {
            owner.cqn.ApplyMode(default(Project.PaperLayout));
        }
    }

    internal override bool GetEnabled()
    {
        if (owner.cqm.IsAttached())
        {
            return true;
        }
        return owner.cqn.IsAttached();
    }

    internal override void SetEnabled(bool value)
    {
    }
}
