class ControllerAccessor : ImageButtonControl
{

    /// <summary>
    /// Returns the host's active entry; the host argument must not be null.
    /// </summary>
    public static ListEntry GetController(EditorHost host){
        EditorHost current = host;
        return current.ActiveEntry;
    }
}
