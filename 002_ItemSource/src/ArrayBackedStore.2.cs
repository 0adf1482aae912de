using System.Collections.Generic;

/// <summary>
/// The store's values and the public view the importer (PageLayoutBuilder) reads.
/// </summary>
internal sealed partial class ArrayBackedStore
{
	private List<HeaderBase> recordList;
	private List<ReportEntry> linkList;
	private LayoutOptions2[] recordSlots;
	private ElementOptions[][] cellRows;
	private ScaleSettings[] tagSlots;
	private decimal[] amountSlots;
	private FrameCounters[] slotItems;
	private GaugeValues[] itemSlots;
	private LayoutMetrics[] entrySlots;
	private string[] labelSlots;
	private string[] noteSlots;
	private uint[] codeSlots;
	private decimal[][] valueRows;
	private MeasurementOptions[] nodeSlots;
	private decimal[] totalSlots;
	private decimal[] balanceSlots;
	private uint FirstUInt;
	private string firstText;
	private uint secondUInt;
	private uint thirdUInt;
	private uint fourthUInt;
	private uint fifthUInt;
	private uint sixthUInt;
	private uint seventhUInt;
	private uint eighthUInt;
	private uint ninthUInt;
	private decimal firstDecimal;
	private decimal secondDecimal;
	private decimal thirdDecimal;
	private uint tenthUInt;
	private uint eleventhUInt;
	private decimal fourthDecimal;
	private decimal fifthDecimal;
	private decimal sixthDecimal;
	private decimal seventhDecimal;
	private decimal eighthDecimal;
	private decimal ninthDecimal;
	private decimal tenthDecimal;
	private uint twelfthUInt;
	private decimal eleventhDecimal;
	private decimal twelfthDecimal;
	private decimal thirteenthDecimal;
	private uint thirteenthUInt;
	private decimal fourteenthDecimal;
	private decimal fifteenthDecimal;
	private decimal sixteenthDecimal;
	private decimal seventeenthDecimal;
	private decimal eighteenthDecimal;
	private decimal nineteenthDecimal;
	private decimal twentiethDecimal;
	private decimal twentyFirstDecimal;
	private decimal twentySecondDecimal;
	private uint fourteenthUInt;
	private decimal twentyThirdDecimal;
	private decimal twentyFourthDecimal;
	private decimal twentyFifthDecimal;
	private uint fifteenthUInt;
	private decimal twentySixthDecimal;
	private uint eighteenthUInt;
	private uint nineteenthUInt;
	private uint twentiethUInt;
	private uint twentyFirstUInt;
	private uint twentySecondUInt;
	private uint twentyThirdUInt;
	private uint twentyFourthUInt;
	private uint twentyFifthUInt;
	private uint twentySixthUInt;
	private uint twentySeventhUInt;
	private uint twentyEighthUInt;
	private uint twentyNinthUInt;
	private uint thirtiethUInt;
	private uint thirtyFirstUInt;
	private uint thirtySecondUInt;
	private uint thirtyThirdUInt;
	private decimal twentySeventhDecimal;
	private decimal thirtyFifthDecimal;
	private decimal thirtyThirdDecimal;
	private decimal thirtyFourthDecimal;
	private decimal twentyEighthDecimal;
	private decimal twentyNinthDecimal;
	private decimal thirtiethDecimal;
	private decimal thirtyFirstDecimal;
	private decimal thirtySecondDecimal;
	private uint sixteenthUInt;
	private uint seventeenthUInt;
	private decimal thirtySixthDecimal;
	private decimal thirtySeventhDecimal;
	private decimal thirtyEighthDecimal;
	private uint thirtyFourthUInt;
	private uint thirtyFifthUInt;
	private decimal thirtyNinthDecimal;
	private decimal fortiethDecimal;
	private uint thirtySixthUInt;

	public ArrayBackedStore()
	{
		InitializeSlots();
	}

	/// <summary>
	/// Paper size number: 0 to 4 are A0 to A4, 8 to 14 the larger sizes.
	/// </summary>
	public uint PaperSizeIndex
	{
		get { return secondUInt; }
	}

	/// <summary>
	/// The layer group new elements are written to.
	/// </summary>
	public uint ActiveGroup
	{
		get { return thirdUInt; }
	}

	/// <summary>
	/// The screen pens; entry 0 holds the background colour.
	/// </summary>
	public FrameCounters[] Palette
	{
		get { return slotItems; }
	}

	public LayoutOptions2[] Groups
	{
		get { return recordSlots; }
	}

	/// <summary>
	/// Layers[group][layer].
	/// </summary>
	public ElementOptions[][] Layers
	{
		get { return cellRows; }
	}

	/// <summary>
	/// The ten text styles, for style codes 1 to 10.
	/// </summary>
	public MeasurementOptions[] TextStyles
	{
		get { return nodeSlots; }
	}

	/// <summary>
	/// The drawing's element records, in file order.
	/// </summary>
	public List<HeaderBase> Elements
	{
		get { return recordList; }
	}

	/// <summary>
	/// The block definitions.
	/// </summary>
	public List<ReportEntry> Blocks
	{
		get { return linkList; }
	}
}
