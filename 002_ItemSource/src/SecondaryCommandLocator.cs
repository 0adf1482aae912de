class SecondaryCommandLocator : ImageButtonControl
{
    /// <summary>
    /// Returns the entry held in the host's cpq field.
    /// </summary>
    public static ListEntry GetSecondaryCommand(EditorHost a) { return a.cpq; }
}
