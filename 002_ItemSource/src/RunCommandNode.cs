/// <summary>
/// 所有者の処理を実行する項目クラスです。
/// </summary>
internal sealed class RunCommandNode : ListEntry
{
    public RunCommandNode(EditorHost host, string name, int index = -1)
        : base(host, name, index)
    {
    }

    protected override void Execute()
    {
        // Execute delegates entirely to the owner's Run; the entry keeps no state of its own.
        owner.Run();
    }
}
