/// <summary>
/// Static accessor that returns coy of the given host.
/// </summary>
internal class CoreAccessorA : ImageButtonControl
{
    public static ListEntry GetCoy(EditorHost a)
    {
        EditorHost host = a;
        return host.coy;
    }
}
