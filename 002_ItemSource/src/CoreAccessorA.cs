/// <summary>
/// An ImageButtonControl built on the host's coy entry, which the static GetCoy reads so the base
/// constructor can receive it.
/// </summary>
internal class CoreAccessorA : ImageButtonControl
{
    public CoreAccessorA(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCoy(host), caption, font, img)
    {
    }

    public static ListEntry GetCoy(EditorHost a)
    {
        EditorHost host = a;
        return host.coy;
    }
}
