/// <summary>
/// Static accessor that returns coz of the given host.
/// </summary>
internal class CoreAccessorB : CheckBoxControlBase
{
    public static ItemBase GetCoz(EditorHost a)
    {
        EditorHost host = a;
        return host.coz;
    }
}
