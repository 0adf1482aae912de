using System;

/// <summary>
/// Calls owner.crt with new EventArgs; no selected item is applied first.
/// </summary>
sealed class RefreshCommand2 : ListEntry
{
    /// <summary>
    /// 更新
    /// </summary>
    protected override void Execute() { this.owner.crt(new EventArgs()); }
}
