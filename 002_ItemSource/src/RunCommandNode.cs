/// <summary>
/// 所有者の処理を実行する項目クラスです。
/// </summary>
internal sealed class RunCommandNode : ListEntry
{
    /// <summary>
    /// Despite its name, this runs the owner's action and reports no state.
    /// </summary>
    protected override void GetEnabled()
    {
        owner.Run();
    }
}
