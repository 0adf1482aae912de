/// <summary>
/// Container item whose selection only makes the tool controller given at construction update its
/// active tool; the flag is ignored.
/// </summary>
internal sealed class RefreshViewCommand : ContainerItemBase
{
    private ToolController controller;

    public RefreshViewCommand(EditorHost host, ToolController txt) : base(host, StringResourceLoader.LookupString(-622430802), 0, txt)
    {
        controller = txt;
    }

    protected override void ApplySelection(bool mTh)
    {
        this.controller.UpdateActiveTool();
    }
}
