/// <summary>
/// An image button bound to the host's cpq entry, which the static GetSecondaryCommand fetches so
/// the base constructor can receive it.
/// </summary>
class SecondaryCommandLocator : ImageButtonControl
{
    public SecondaryCommandLocator(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetSecondaryCommand(host), caption, font, img)
    {
    }

    public static ListEntry GetSecondaryCommand(EditorHost a) { return a.cpq; }
}
