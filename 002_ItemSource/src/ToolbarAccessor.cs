/// <summary>
/// Image button tied to the host's cpn entry, passing caption, font and image straight through.
/// </summary>
class ToolbarAccessor : ImageButtonControl
{
    public ToolbarAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCpn(host), caption, font, img)
    {
    }

    public static ListEntry GetCpn(EditorHost host) => host.cpn;
}
