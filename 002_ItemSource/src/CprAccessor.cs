internal class CprAccessor : ImageButtonControl
{
    /// <summary>
    /// Reads the host's field directly; a null host throws NullReferenceException.
    /// </summary>
    public static ListEntry GetCpr(EditorHost host)
    {
        return host.cpr;
    }
}
