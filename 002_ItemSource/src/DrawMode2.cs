/// <summary>
/// Pass a shape is drawn in: the five plain passes draw with the shape's own (or style) pen, the
/// last three recolour it for highlight, selection and preview.
/// </summary>
internal enum DrawMode2
{
	Normal = 0,
	Show = Normal,
	/// <summary>Colour print.</summary>
	Print = 1,
	Printer = Print,
	PrintColor = Print,
	PreviewTool = Print,
	SpecificLayer = Print,
	TrueProjection = Print,
	/// <summary>Colour print of a summary.</summary>
	Plot = 2,
	Preview = Plot,
	Clipboard = Plot,
	SummaryTool = Plot,
	SpecificBlock = Plot,
	Template = Plot,
	/// <summary>Grey print.</summary>
	PrintGray = 3,
	Export = PrintGray,
	Edit = PrintGray,
	PrintMonochrome = PrintGray,
	PreviewPrinter = PrintGray,
	BlockInLayer = PrintGray,
	TrueProjectionOpac = PrintGray,
	/// <summary>Grey print of a summary.</summary>
	PlotGray = 4,
	Thumbnail = PlotGray,
	SummaryPrinter = PlotGray,
	BlockInBlock = PlotGray,
	TemplateOpac = PlotGray,
	Highlight = 5,
	Hover = Highlight,
	Blueprint = Highlight,
	Selected = 6,
	Primary = Selected,
	Ryo = Selected,
	/// <summary>Preview pass of a shape being edited.</summary>
	Secondary = 7,
	Editing = Secondary,
	Hin = Secondary,
	Moving = Secondary,
	Primitive = Secondary,
}
