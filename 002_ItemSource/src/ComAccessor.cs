internal class ComAccessor : ImageButtonControl
{
    /// <summary>
    /// Reads the host's field directly; a null host throws NullReferenceException.
    /// </summary>
    public static ListEntry GetCom(EditorHost host)
    {
        return host.com;
    }
}
