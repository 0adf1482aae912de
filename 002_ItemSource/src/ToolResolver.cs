internal class ToolResolver : ToggleButtonControl
{
    public ToolResolver(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetDefaultTool(host), caption, font, img)
    {
    }

    /// <summary>
    /// The host's Tools must already exist when a ToolResolver is built.
    /// </summary>
    public static ContainerItemBase GetDefaultTool(EditorHost host) {
        return host.Tools.penTool;
    }
}
