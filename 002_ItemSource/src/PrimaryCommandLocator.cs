class PrimaryCommandLocator : ImageButtonControl
{
    /// <summary>
    /// Returns the entry held in the host's cos field; no new entry is made.
    /// </summary>
    public static ListEntry GetPrimaryCommand(EditorHost a) { return a.cos; }
}
