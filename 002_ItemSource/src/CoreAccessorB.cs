/// <summary>
/// A CheckBoxControlBase built on the host's coz item, which the static GetCoz reads so the base
/// constructor can receive it.
/// </summary>
internal class CoreAccessorB : CheckBoxControlBase
{
    public CoreAccessorB(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCoz(host), caption, font, img)
    {
    }

    public static ItemBase GetCoz(EditorHost a)
    {
        EditorHost host = a;
        return host.coz;
    }
}
