sealed class ToggleCommand : ListEntry
{
    protected override void Execute()
    {
        // At most one panel is closed per call: cqp is checked only when cqo is off.
        if (this.owner.cqo.__n4684bae880b639ca8476b60d())
        {
            this.owner.cqo.imz(false);
        }
        else
        {
            if (this.owner.cqp.__n4684bae880b639ca8476b60d())
            {
                this.owner.cqp.imz(false);
            }
        }
    }

    internal override bool GetEnabled()
    {
        // Enabled while either panel reports true.
        return this.owner.cqo.__n4684bae880b639ca8476b60d() ? true : this.owner.cqp.__n4684bae880b639ca8476b60d();
    }

    /// <summary>
    /// Ignored, because the state comes from the panels.
    /// </summary>
    internal override void SetEnabled(bool a)
    {
    }
}
