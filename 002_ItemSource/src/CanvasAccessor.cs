/// <summary>
/// Image button tied to the host's cor entry, passing caption, font and image straight through.
/// </summary>
class CanvasAccessor : ImageButtonControl
{
    public CanvasAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetCor(host), caption, font, img)
    {
    }

    public static ListEntry GetCor(EditorHost host) => host.cor;
}
