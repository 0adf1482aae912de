internal sealed partial class StyleConfig
{
	/// <summary>
	/// What changed in the style sheet; the flags gather until the change is reported.
	/// </summary>
	[System.Flags]
	public enum StyleFlags : long
	{
		None = 0,
		PaperSize = 1L << 0,
		Scale = 1L << 1,
		BackgroundColor = 1L << 2,
		CellStyles = 1L << 3,
		CellStylesChanged = CellStyles,
		PenStyles = 1L << 4,
		PenStylesChanged = PenStyles,
		CellStyleIndex = 1L << 5,
		SelectedCellStyleChanged = CellStyleIndex,
		PenStyleIndex = 1L << 6,
		SelectedPenStyleChanged = PenStyleIndex,
		Titles = 1L << 7,
		ToMode = Titles,
		Subtitles = 1L << 8,
		BccMode = Subtitles,
		PanelWidth = 1L << 9,
		Pages = 1L << 10,
		PageTable = 1L << 11,
		PageStyles = 1L << 12,
		// The options form's row ticks: the strips rebuild on Pages and Columns for them.
		PageLayout = Pages,
		// The current entry's path: MappingDialog raises 1 << 8 (page) or 1 << 7 (title) for it.
		PageSelection = Subtitles,
		Columns = 1L << 15,
		ColumnTable = 1L << 16,
		ColumnStyles = 1L << 17,
		ColumnLayout = Columns,
		ColumnSelection = Titles,
		PrimaryPath = 1L << 20,
		SecondaryPath = 1L << 21,
		ViewOptions = 1L << 22,
		ActiveFolder = 1L << 23,
		Lines = 1L << 24,
		STATION_NAME = 1L << 25,
		ANALYSE_CUMULATIVE = 1L << 26,
		ANALYSE_CORRECTION = 1L << 27,
		fcf = 1L << 28,
		dr = 1L << 29,
		fim = 1L << 30,
		All = (1L << 31) - 1,
		Normal = All,
	}
}
