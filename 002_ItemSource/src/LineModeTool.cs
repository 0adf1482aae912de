/// <summary>
/// The polyline tool: each click adds a vertex (CanvasInteractionTool in line mode).
/// </summary>
internal sealed class LineModeTool : CanvasInteractionTool
{
	public LineModeTool(EditorHost host)
		: base(host, StringResourceLoader.LookupString(-622458241), 3)
	{
	}
}
