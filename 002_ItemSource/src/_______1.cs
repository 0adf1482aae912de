/// <summary>
/// Returns the entry the host already holds; nothing is created.
/// </summary>
internal class ToolHostFactory : ImageButtonControl
{
    public static ListEntry GetToolHost(EditorHost host)
    {
        return host.ToolHostEntry;
    }
}

internal class ToolFactory : CheckBoxControlBase
{
    public static ItemBase GetEditorTool(EditorHost host)
    {
        return host.EditorToolItem;
    }
}
