/// <summary>
/// Image button whose constructor reads the host's cow entry through GetCow and passes it, with
/// false, to the base.
/// </summary>
internal class CowAccessor : ImageButtonControl
{
    public CowAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCow(host), caption, font, img)
    {
    }

    public static ListEntry GetCow(EditorHost host)
    {
        return host.cow;
    }
}
