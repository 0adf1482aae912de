/// <summary>
/// Image button built on the host's cpa entry, fetched by GetController, plus the given caption,
/// font and image.
/// </summary>
class ControllerAccessor : ImageButtonControl
{
    public ControllerAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetController(host), caption, font, img)
    {
    }


    public static ListEntry GetController(EditorHost host){
        EditorHost current = host;
        return current.cpa;
    }
}
