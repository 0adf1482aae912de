internal class CowAccessor : ImageButtonControl
{
    /// <summary>
    /// Reads the host's field directly; a null host throws NullReferenceException.
    /// </summary>
    public static ListEntry GetCow(EditorHost host)
    {
        return host.cow;
    }
}
