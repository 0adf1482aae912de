/// <summary>
/// Image button whose constructor reads the host's com entry through GetCom and passes it, with
/// false, to the base.
/// </summary>
internal class ComAccessor : ImageButtonControl
{
    public ComAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCom(host), caption, font, img)
    {
    }

    public static ListEntry GetCom(EditorHost host)
    {
        return host.com;
    }
}
