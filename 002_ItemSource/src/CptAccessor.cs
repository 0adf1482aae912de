internal class CptAccessor : ImageButtonControl
{
    /// <summary>
    /// Reads the host's field directly; a null host throws NullReferenceException.
    /// </summary>
    public static ListEntry GetCpt(EditorHost host)
    {
        return host.cpt;
    }
}
