internal sealed class CommandRouter : ListEntry
{
    protected override void Execute()
    {
        // Only the first panel that can take the command gets it; the second is tried only when
        // the first cannot.
        if (owner.cqm.__n4684bae880b639ca8476b60d())
        {
            owner.cqm.aqo(default(Project.PaperLayout));
            return;
        }
        if (owner.cqn.__n4684bae880b639ca8476b60d())
        {
            owner.cqn.aqo(default(Project.PaperLayout));
        }
    }

    internal override bool GetEnabled()
    {
        if (owner.cqm.__n4684bae880b639ca8476b60d())
        {
            return true;
        }
        return owner.cqn.__n4684bae880b639ca8476b60d();
    }

    internal override void SetEnabled(bool value)
    {
    }
}
