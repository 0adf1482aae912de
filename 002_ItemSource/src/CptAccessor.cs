/// <summary>
/// Image button whose constructor reads the host's cpt entry through GetCpt and passes it, with
/// false, to the base.
/// </summary>
internal class CptAccessor : ImageButtonControl
{
    public CptAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCpt(host), caption, font, img)
    {
    }

    public static ListEntry GetCpt(EditorHost host)
    {
        return host.cpt;
    }
}
