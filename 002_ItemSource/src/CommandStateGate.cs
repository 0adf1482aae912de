internal sealed class CommandStateGate : ListEntry
{
    /// <summary>
    /// Raises Options only when both cqp checks pass.
    /// </summary>
    protected override void Execute()
    {
        if (owner.cqp.__n4684bae880b639ca8476b60d() == false)
        {
            return;
        }
        if (owner.cqp.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.Options) == true)
        {
            owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Options));
        }
    }

    #region Property "Enabled"

    /// <summary>
    /// Mirrors the checks in Execute, so the shown state matches what Execute does.
    /// </summary>
    internal override bool GetEnabled()
    {
        if (owner.cqp.__n4684bae880b639ca8476b60d() == false)
        {
            return false;
        }
        else
        {
            return owner.cqp.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.Options);
        }
    }

    /// <summary>
    /// The value is ignored because the state is always derived from cqp.
    /// </summary>
    internal override void SetEnabled(bool value)
    {
    }

    #endregion
}
