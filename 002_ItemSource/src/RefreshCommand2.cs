/*
 * A list entry whose Execute passes a new, empty EventArgs to the owner's crt method.
 */
using System;

sealed class RefreshCommand2 : ListEntry
{
    public RefreshCommand2(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    /// <summary>
    /// 更新
    /// </summary>
    protected override void Execute() { this.owner.crt(new EventArgs()); }
}
