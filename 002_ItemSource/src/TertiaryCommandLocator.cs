/// <summary>
/// An image button bound to the host's cpp entry, which the static GetTertiaryCommand fetches so
/// the base constructor can receive it.
/// </summary>
class TertiaryCommandLocator : ImageButtonControl
{
    public TertiaryCommandLocator(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetTertiaryCommand(host), caption, font, img)
    {
    }

    public static ListEntry GetTertiaryCommand(EditorHost a) { return a.cpp; }
}
