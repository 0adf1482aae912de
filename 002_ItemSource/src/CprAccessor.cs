/// <summary>
/// Image button whose constructor reads the host's cpr entry through GetCpr and passes it, with
/// false, to the base.
/// </summary>
internal class CprAccessor : ImageButtonControl
{
    public CprAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCpr(host), caption, font, img)
    {
    }

    public static ListEntry GetCpr(EditorHost host)
    {
        return host.cpr;
    }
}
