class CanvasAccessor : ImageButtonControl
{
    /// <summary>
    /// Static accessor for host.cor, for callers that hold only the host.
    /// </summary>
    public static ListEntry GetCor(EditorHost host) => host.cor;
}
