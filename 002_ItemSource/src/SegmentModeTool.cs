/// <summary>
/// The straight-line tool: two clicks draw one line (CanvasInteractionTool in point mode).
/// </summary>
internal sealed class SegmentModeTool : CanvasInteractionTool
{
	public SegmentModeTool(EditorHost host)
		: base(host, StringResourceLoader.LookupString(-622458254), 2)
	{
	}
}
