class TertiaryCommandLocator : ImageButtonControl
{
    /// <summary>
    /// Returns the entry held in the host's cpp field.
    /// </summary>
    public static ListEntry GetTertiaryCommand(EditorHost a) { return a.cpp; }
}
