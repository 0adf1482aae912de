/// <summary>
/// Two control wrappers built from an EditorHost: ToolHostFactory gives host.cpd to its
/// ImageButtonControl base, and ToolFactory gives host.cpl to its CheckBoxControlBase base. Each
/// also passes false and the given caption, font and image.
/// </summary>
internal class ToolHostFactory : ImageButtonControl
{
    public ToolHostFactory(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetToolHost(host), caption, font, img)
    {
    }

    public static ListEntry GetToolHost(EditorHost host)
    {
        return host.cpd;
    }
}

internal class ToolFactory : CheckBoxControlBase
{
    public ToolFactory(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetEditorTool(host), caption, font, img)
    {
    }

    public static ItemBase GetEditorTool(EditorHost host)
    {
        return host.cpl;
    }
}
