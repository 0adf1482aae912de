internal class ToolResolver : ToggleButtonControl
{
    /// <summary>
    /// Always hands back the host's pen tool as the default.
    /// </summary>
    public static ContainerItemBase GetDefaultTool(EditorHost host) {
        return host.Tools.penTool;
    }
}
