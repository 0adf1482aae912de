class ToolbarAccessor : ImageButtonControl
{
    /// <summary>
    /// Static accessor for host.cpn, for callers that hold only the host.
    /// </summary>
    public static ListEntry GetCpn(EditorHost host) => host.cpn;
}
