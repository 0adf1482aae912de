/// <summary>
/// An image button bound to the host's cos entry, which the static GetPrimaryCommand fetches so the
/// base constructor can receive it.
/// </summary>
class PrimaryCommandLocator : ImageButtonControl
{
    public PrimaryCommandLocator(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetPrimaryCommand(host), caption, font, img)
    {
    }

    public static ListEntry GetPrimaryCommand(EditorHost a) { return a.cos; }
}
