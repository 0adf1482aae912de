using System.Collections.Generic;
using System.Runtime.InteropServices;
using StoreModel;

internal sealed partial class ArrayBackedStore : StoreBase
{
	/// <summary>
	/// The factories below return the concrete types that this store's setters and list methods
	/// test for with "as". For example, CreateRecord gives LayoutOptions2, the only kind SetRecord
	/// keeps. If a return type here changes without the matching cast, those objects read back as
	/// null.
	/// </summary>
	protected internal override StoreRecord CreateRecord()
	{
		return new LayoutOptions2();
	}
	protected internal override StoreCell CreateCell()
	{
		return new ElementOptions();
	}
	/// <summary>
	/// NodeLink, ValueOverrideRecord, PricedRecordWrapper, PayloadLink, RecordWrapper, StateProxy,
	/// SheetContext, GroupSource and RowSource are the types AddToRecordList recognises. Each
	/// object made by these factories therefore adds its own header there.
	/// </summary>
	protected internal override IItem CreateRecordKind()
	{
		return new NodeLink();
	}
	protected internal override StoreOverride CreateValueOverride()
	{
		return new ValueOverrideRecord();
	}
	protected internal override IEntry CreateEntry()
	{
		return new PricedRecordWrapper();
	}
	protected internal override IPayload CreatePayload()
	{
		return new PayloadLink();
	}
	protected internal override StoreWrapper CreateWrapper()
	{
		return new RecordWrapper();
	}
	protected internal override PropertyProxyBase CreateProxy()
	{
		return new StateProxy();
	}
	protected internal override StoreTag CreateTagKind()
	{
		return new SheetContext();
	}
	/// <summary>
	/// GroupSource is also the only type AddToLinkList accepts.
	/// </summary>
	protected internal override StoreGroup CreateGroup()
	{
		return new GroupSource();
	}
	protected internal override StoreScale CreateScale()
	{
		return new ScaleSettings();
	}
	protected internal override StoreCounters CreateCounters()
	{
		return new FrameCounters();
	}
	protected internal override StoreGauge CreateGauge()
	{
		return new GaugeValues();
	}
	protected internal override StoreMetrics CreateMetrics()
	{
		return new LayoutMetrics();
	}
	protected internal override StoreNode CreateNode()
	{
		return new MeasurementOptions();
	}
	protected internal override StoreText CreateTextBuffer()
	{
		return new TextBuffer();
	}
	protected internal override StoreRowSource CreateRowSource()
	{
		return new RowSource();
	}
	/// <summary>
	/// Allocates every slot array at the size fixed in StoreBase. The accessors index these fields
	/// directly, so this has to run before any of them. Until then each field is null, and a get or
	/// set with an index inside the bounds throws NullReferenceException. Number slots start at 0,
	/// and text and object slots start at null.
	/// </summary>
	private void InitializeSlots()
	{
		recordList = new List<HeaderBase>();
		linkList = new List<ReportEntry>();
		recordSlots = new LayoutOptions2[StoreBase.RecordSlotCount];
		cellRows = new ElementOptions[StoreBase.CellRowCount][];
		// Each row is allocated here, so an in-range cell never meets a null row. Cells start as
		// null.
		for (int row = 0; row < StoreBase.CellRowCount; row++)
		{
			cellRows[row] = new ElementOptions[StoreBase.CellColumnCount];
		}
		tagSlots = new ScaleSettings[StoreBase.TagSlotCount];
		amountSlots = new decimal[StoreBase.AmountSlotCount];
		slotItems = new FrameCounters[StoreBase.SlotItemCount];
		itemSlots = new GaugeValues[StoreBase.ItemSlotCount];
		entrySlots = new LayoutMetrics[StoreBase.EntrySlotCount];
		labelSlots = new string[StoreBase.LabelSlotCount];
		noteSlots = new string[StoreBase.NoteSlotCount];
		codeSlots = new uint[StoreBase.CodeSlotCount];
		valueRows = new decimal[StoreBase.ValueRowCount][];
		// Every cell of the value grid starts at 0, so a value never set and a value set to 0 read
		// back the same.
		for (int row = 0; row < StoreBase.ValueRowCount; row++)
		{
			valueRows[row] = new decimal[StoreBase.ValueColumnCount];
		}
		nodeSlots = new MeasurementOptions[StoreBase.NodeSlotCount];
		totalSlots = new decimal[StoreBase.TotalSlotCount];
		balanceSlots = new decimal[StoreBase.BalanceSlotCount];
	}
	/// <summary>
	/// The flag is marshalled as a single byte (U1) rather than the default four-byte Win32 BOOL.
	/// An unmanaged caller must therefore pass it as one byte.
	/// </summary>
	public int LookupWithFlag(string key, [MarshalAs(UnmanagedType.U1)] bool flag, string option)
	{
		return base.LookupCore(key, flag, option);
	}
	/// <summary>
	/// The result is likewise returned to unmanaged callers as a one-byte boolean.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsReady()
	{
		return base.IsReadyCore();
	}
	/// <summary>
	/// This property and the others like it pass straight through to a field. They have no range
	/// check, no change notice and no link to the slot arrays, so any value, 0 included, is stored
	/// as given.
	/// </summary>
	protected override uint FirstUIntValue
	{
		get
		{
			ArrayBackedStore store = this;
			return store.FirstUInt;
		}
		set
		{
			FirstUInt = value;
		}
	}
	protected override string FirstText
	{
		get
		{
			ArrayBackedStore store = this;
			return store.firstText;
		}
		set
		{
			firstText = value;
		}
	}
	protected override uint SecondUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.secondUInt;
		}
		set
		{
			secondUInt = value;
		}
	}
	protected override uint ThirdUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirdUInt;
		}
		set
		{
			thirdUInt = value;
		}
	}
	/// <summary>
	/// Every indexed getter follows the same rule: an index outside the slot range returns null
	/// instead of throwing. With N record slots, GetRecord(-1) and GetRecord(N) both return null,
	/// the same as an empty slot.
	/// </summary>
	protected override StoreRecord GetRecord(int index)
	{
		if (0 <= index && index < StoreBase.RecordSlotCount)
		{
			ArrayBackedStore store = this;
			return store.recordSlots[index];
		}
		return null;
	}
	/// <summary>
	/// An out-of-range index is dropped without notice. Inside the range, a record that is not a
	/// LayoutOptions2, or is null, clears the slot, because the "as" cast yields null.
	/// </summary>
	protected override void SetRecord(int index, StoreRecord record)
	{
		if (0 <= index && index < StoreBase.RecordSlotCount)
		{
			recordSlots[index] = record as LayoutOptions2;
		}
	}
	/// <summary>
	/// Both coordinates are checked, and one bad coordinate is enough to return null. GetCell(0,
	/// CellColumnCount) returns null rather than reaching into the next row.
	/// </summary>
	protected override StoreCell GetCell(int row, int column)
	{
		if (0 <= row && row < StoreBase.CellRowCount && 0 <= column && column < StoreBase.CellColumnCount)
		{
			return cellRows[row][column];
		}
		return null;
	}
	/// <summary>
	/// A cell that is not an ElementOptions is stored as null. Out-of-range writes are ignored.
	/// </summary>
	protected override void SetCell(int row, int column, StoreCell cell)
	{
		if (0 <= row && row < StoreBase.CellRowCount && 0 <= column && column < StoreBase.CellColumnCount)
		{
			cellRows[row][column] = cell as ElementOptions;
		}
	}
	protected override uint FourthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fourthUInt;
		}
		set
		{
			fourthUInt = value;
		}
	}
	protected override uint FifthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fifthUInt;
		}
		set
		{
			fifthUInt = value;
		}
	}
	protected override uint SixthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.sixthUInt;
		}
		set
		{
			sixthUInt = value;
		}
	}
	protected override uint SeventhUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.seventhUInt;
		}
		set
		{
			seventhUInt = value;
		}
	}
	protected override uint EighthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eighthUInt;
		}
		set
		{
			eighthUInt = value;
		}
	}
	protected override uint NinthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.ninthUInt;
		}
		set
		{
			ninthUInt = value;
		}
	}
	protected override decimal FirstDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.firstDecimal;
		}
		set
		{
			firstDecimal = value;
		}
	}
	protected override decimal SecondDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.secondDecimal;
		}
		set
		{
			secondDecimal = value;
		}
	}
	protected override decimal ThirdDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirdDecimal;
		}
		set
		{
			thirdDecimal = value;
		}
	}
	protected override uint TenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.tenthUInt;
		}
		set
		{
			tenthUInt = value;
		}
	}
	protected override uint EleventhUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eleventhUInt;
		}
		set
		{
			eleventhUInt = value;
		}
	}
	protected override decimal FourthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fourthDecimal;
		}
		set
		{
			fourthDecimal = value;
		}
	}
	protected override decimal FifthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fifthDecimal;
		}
		set
		{
			fifthDecimal = value;
		}
	}
	protected override decimal SixthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.sixthDecimal;
		}
		set
		{
			sixthDecimal = value;
		}
	}
	protected override decimal SeventhDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.seventhDecimal;
		}
		set
		{
			seventhDecimal = value;
		}
	}
	protected override decimal EighthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eighthDecimal;
		}
		set
		{
			eighthDecimal = value;
		}
	}
	protected override decimal NinthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.ninthDecimal;
		}
		set
		{
			ninthDecimal = value;
		}
	}
	protected override decimal TenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.tenthDecimal;
		}
		set
		{
			tenthDecimal = value;
		}
	}
	protected override uint TwelfthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twelfthUInt;
		}
		set
		{
			twelfthUInt = value;
		}
	}
	protected override decimal EleventhDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eleventhDecimal;
		}
		set
		{
			eleventhDecimal = value;
		}
	}
	protected override decimal TwelfthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twelfthDecimal;
		}
		set
		{
			twelfthDecimal = value;
		}
	}
	protected override decimal ThirteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirteenthDecimal;
		}
		set
		{
			thirteenthDecimal = value;
		}
	}
	protected override uint ThirteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirteenthUInt;
		}
		set
		{
			thirteenthUInt = value;
		}
	}
	protected override decimal FourteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fourteenthDecimal;
		}
		set
		{
			fourteenthDecimal = value;
		}
	}
	protected override decimal FifteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fifteenthDecimal;
		}
		set
		{
			fifteenthDecimal = value;
		}
	}
	protected override decimal SixteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.sixteenthDecimal;
		}
		set
		{
			sixteenthDecimal = value;
		}
	}
	protected override decimal SeventeenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.seventeenthDecimal;
		}
		set
		{
			seventeenthDecimal = value;
		}
	}
	protected override decimal EighteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eighteenthDecimal;
		}
		set
		{
			eighteenthDecimal = value;
		}
	}
	protected override decimal NineteenthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.nineteenthDecimal;
		}
		set
		{
			nineteenthDecimal = value;
		}
	}
	protected override StoreScale GetTag(int index)
	{
		if (0 <= index && index < StoreBase.TagSlotCount)
		{
			ArrayBackedStore store = this;
			return store.tagSlots[index];
		}
		return null;
	}
	/// <summary>
	/// Only a ScaleSettings survives the cast. Any other StoreScale clears the tag slot.
	/// </summary>
	protected override void SetTag(int index, StoreScale scale)
	{
		if (0 <= index && index < StoreBase.TagSlotCount)
		{
			tagSlots[index] = scale as ScaleSettings;
		}
	}
	protected override decimal TwentiethDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentiethDecimal;
		}
		set
		{
			twentiethDecimal = value;
		}
	}
	protected override decimal TwentyFirstDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFirstDecimal;
		}
		set
		{
			twentyFirstDecimal = value;
		}
	}
	protected override decimal TwentySecondDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySecondDecimal;
		}
		set
		{
			twentySecondDecimal = value;
		}
	}
	protected override uint FourteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fourteenthUInt;
		}
		set
		{
			fourteenthUInt = value;
		}
	}
	protected override decimal TwentyThirdDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyThirdDecimal;
		}
		set
		{
			twentyThirdDecimal = value;
		}
	}
	protected override decimal TwentyFourthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFourthDecimal;
		}
		set
		{
			twentyFourthDecimal = value;
		}
	}
	protected override decimal TwentyFifthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFifthDecimal;
		}
		set
		{
			twentyFifthDecimal = value;
		}
	}
	protected override uint FifteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fifteenthUInt;
		}
		set
		{
			fifteenthUInt = value;
		}
	}
	/// <summary>
	/// Out of range returns 0, so a caller cannot tell a bad index from a stored zero amount.
	/// </summary>
	protected override decimal GetAmount(int index)
	{
		if (0 <= index && index < StoreBase.AmountSlotCount)
		{
			ArrayBackedStore store = this;
			return store.amountSlots[index];
		}
		return 0;
	}
	/// <summary>
	/// Writes outside the range are ignored, and a later GetAmount at that index still returns 0.
	/// </summary>
	protected override void SetAmount(int index, decimal amount)
	{
		if (0 <= index && index < StoreBase.AmountSlotCount)
		{
			amountSlots[index] = amount;
		}
	}
	protected override decimal TwentySixthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySixthDecimal;
		}
		set
		{
			twentySixthDecimal = value;
		}
	}
	protected override StoreCounters GetSlotItem(int index)
	{
		if (0 <= index && index < StoreBase.SlotItemCount)
		{
			ArrayBackedStore store = this;
			return store.slotItems[index];
		}
		return null;
	}
	/// <summary>
	/// Only a FrameCounters is kept. Any other StoreCounters clears the slot.
	/// </summary>
	protected override void SetSlotItem(int index, StoreCounters counters)
	{
		if (0 <= index && index < StoreBase.SlotItemCount)
		{
			slotItems[index] = counters as FrameCounters;
		}
	}
	protected override StoreGauge GetItem(int index)
	{
		if (0 <= index && index < StoreBase.ItemSlotCount)
		{
			ArrayBackedStore store = this;
			return store.itemSlots[index];
		}
		return null;
	}
	/// <summary>
	/// Only a GaugeValues is kept. Any other StoreGauge clears the slot.
	/// </summary>
	protected override void SetItem(int index, StoreGauge gauge)
	{
		if (0 <= index && index < StoreBase.ItemSlotCount)
		{
			itemSlots[index] = gauge as GaugeValues;
		}
	}
	protected override StoreMetrics GetEntry(int index)
	{
		if (0 <= index && index < StoreBase.EntrySlotCount)
		{
			ArrayBackedStore store = this;
			return store.entrySlots[index];
		}
		return null;
	}
	/// <summary>
	/// Only a LayoutMetrics is kept. Any other StoreMetrics clears the slot.
	/// </summary>
	protected override void SetEntry(int index, StoreMetrics metrics)
	{
		if (0 <= index && index < StoreBase.EntrySlotCount)
		{
			entrySlots[index] = metrics as LayoutMetrics;
		}
	}
	protected override uint EighteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.eighteenthUInt;
		}
		set
		{
			eighteenthUInt = value;
		}
	}
	protected override uint NineteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.nineteenthUInt;
		}
		set
		{
			nineteenthUInt = value;
		}
	}
	protected override uint TwentiethUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentiethUInt;
		}
		set
		{
			twentiethUInt = value;
		}
	}
	protected override uint TwentyFirstUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFirstUInt;
		}
		set
		{
			twentyFirstUInt = value;
		}
	}
	protected override uint TwentySecondUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySecondUInt;
		}
		set
		{
			twentySecondUInt = value;
		}
	}
	protected override uint TwentyThirdUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyThirdUInt;
		}
		set
		{
			twentyThirdUInt = value;
		}
	}
	protected override uint TwentyFourthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFourthUInt;
		}
		set
		{
			twentyFourthUInt = value;
		}
	}
	protected override uint TwentyFifthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyFifthUInt;
		}
		set
		{
			twentyFifthUInt = value;
		}
	}
	protected override uint TwentySixthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySixthUInt;
		}
		set
		{
			twentySixthUInt = value;
		}
	}
	protected override uint TwentySeventhUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySeventhUInt;
		}
		set
		{
			twentySeventhUInt = value;
		}
	}
	protected override uint TwentyEighthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyEighthUInt;
		}
		set
		{
			twentyEighthUInt = value;
		}
	}
	protected override uint TwentyNinthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyNinthUInt;
		}
		set
		{
			twentyNinthUInt = value;
		}
	}
	protected override uint ThirtiethUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtiethUInt;
		}
		set
		{
			thirtiethUInt = value;
		}
	}
	protected override uint ThirtyFirstUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFirstUInt;
		}
		set
		{
			thirtyFirstUInt = value;
		}
	}
	protected override uint ThirtySecondUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtySecondUInt;
		}
		set
		{
			thirtySecondUInt = value;
		}
	}
	protected override uint ThirtyThirdUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyThirdUInt;
		}
		set
		{
			thirtyThirdUInt = value;
		}
	}
	protected override decimal TwentySeventhDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentySeventhDecimal;
		}
		set
		{
			twentySeventhDecimal = value;
		}
	}
	protected override decimal ThirtyFifthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFifthDecimal;
		}
		set
		{
			thirtyFifthDecimal = value;
		}
	}
	protected override decimal ThirtyThirdDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyThirdDecimal;
		}
		set
		{
			thirtyThirdDecimal = value;
		}
	}
	protected override decimal ThirtyFourthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFourthDecimal;
		}
		set
		{
			thirtyFourthDecimal = value;
		}
	}
	protected override decimal TwentyEighthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyEighthDecimal;
		}
		set
		{
			twentyEighthDecimal = value;
		}
	}
	protected override decimal TwentyNinthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.twentyNinthDecimal;
		}
		set
		{
			twentyNinthDecimal = value;
		}
	}
	protected override decimal ThirtiethDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtiethDecimal;
		}
		set
		{
			thirtiethDecimal = value;
		}
	}
	protected override decimal ThirtyFirstDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFirstDecimal;
		}
		set
		{
			thirtyFirstDecimal = value;
		}
	}
	protected override decimal ThirtySecondDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtySecondDecimal;
		}
		set
		{
			thirtySecondDecimal = value;
		}
	}
	protected override uint SixteenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.sixteenthUInt;
		}
		set
		{
			sixteenthUInt = value;
		}
	}
	protected override uint SeventeenthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.seventeenthUInt;
		}
		set
		{
			seventeenthUInt = value;
		}
	}
	/// <summary>
	/// Out of range returns null, the same as a label that was never set.
	/// </summary>
	protected override string GetLabel(int index)
	{
		if (0 <= index && index < StoreBase.LabelSlotCount)
		{
			ArrayBackedStore store = this;
			return store.labelSlots[index];
		}
		return null;
	}
	protected override void SetLabel(int index, string label)
	{
		if (0 <= index && index < StoreBase.LabelSlotCount)
		{
			labelSlots[index] = label;
		}
	}
	/// <summary>
	/// Out of range returns null, the same as a note that was never set.
	/// </summary>
	protected override string GetNote(int index)
	{
		if (0 <= index && index < StoreBase.NoteSlotCount)
		{
			ArrayBackedStore store = this;
			return store.noteSlots[index];
		}
		return null;
	}
	protected override void SetNote(int index, string note)
	{
		if (0 <= index && index < StoreBase.NoteSlotCount)
		{
			noteSlots[index] = note;
		}
	}
	/// <summary>
	/// Out of range returns 0, the same as an unset code.
	/// </summary>
	protected override uint GetCode(int index)
	{
		if (0 <= index && index < StoreBase.CodeSlotCount)
		{
			ArrayBackedStore store = this;
			return store.codeSlots[index];
		}
		return 0;
	}
	protected override void SetCode(int index, uint code)
	{
		if (0 <= index && index < StoreBase.CodeSlotCount)
		{
			codeSlots[index] = code;
		}
	}
	/// <summary>
	/// Both coordinates must be in range. For example, SetValue(0, ValueColumnCount, 5m) is
	/// ignored, and GetValue(0, ValueColumnCount) then returns 0.
	/// </summary>
	protected override decimal GetValue(int row, int column)
	{
		if (0 <= row && row < StoreBase.ValueRowCount && 0 <= column && column < StoreBase.ValueColumnCount)
		{
			ArrayBackedStore store = this;
			return store.valueRows[row][column];
		}
		return 0;
	}
	protected override void SetValue(int row, int column, decimal value)
	{
		if (0 <= row && row < StoreBase.ValueRowCount && 0 <= column && column < StoreBase.ValueColumnCount)
		{
			valueRows[row][column] = value;
		}
	}
	protected override StoreNode GetNode(int index)
	{
		if (0 <= index && index < StoreBase.NodeSlotCount)
		{
			ArrayBackedStore store = this;
			return store.nodeSlots[index];
		}
		return null;
	}
	/// <summary>
	/// Only a MeasurementOptions is kept. Any other StoreNode clears the slot.
	/// </summary>
	protected override void SetNode(int index, StoreNode node)
	{
		if (0 <= index && index < StoreBase.NodeSlotCount)
		{
			nodeSlots[index] = node as MeasurementOptions;
		}
	}
	protected override decimal ThirtySixthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtySixthDecimal;
		}
		set
		{
			thirtySixthDecimal = value;
		}
	}
	protected override decimal ThirtySeventhDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtySeventhDecimal;
		}
		set
		{
			thirtySeventhDecimal = value;
		}
	}
	protected override decimal ThirtyEighthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyEighthDecimal;
		}
		set
		{
			thirtyEighthDecimal = value;
		}
	}
	protected override uint ThirtyFourthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFourthUInt;
		}
		set
		{
			thirtyFourthUInt = value;
		}
	}
	protected override uint ThirtyFifthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyFifthUInt;
		}
		set
		{
			thirtyFifthUInt = value;
		}
	}
	protected override decimal ThirtyNinthDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtyNinthDecimal;
		}
		set
		{
			thirtyNinthDecimal = value;
		}
	}
	protected override decimal FortiethDecimal
	{
		get
		{
			ArrayBackedStore store = this;
			return store.fortiethDecimal;
		}
		set
		{
			fortiethDecimal = value;
		}
	}
	protected override uint ThirtySixthUInt
	{
		get
		{
			ArrayBackedStore store = this;
			return store.thirtySixthUInt;
		}
		set
		{
			thirtySixthUInt = value;
		}
	}
	/// <summary>
	/// Out of range returns 0, the same as an unset total.
	/// </summary>
	protected override decimal GetTotal(int index)
	{
		if (0 <= index && index < StoreBase.TotalSlotCount)
		{
			ArrayBackedStore store = this;
			return store.totalSlots[index];
		}
		return 0;
	}
	protected override void SetTotal(int index, decimal total)
	{
		if (0 <= index && index < StoreBase.TotalSlotCount)
		{
			totalSlots[index] = total;
		}
	}
	/// <summary>
	/// Out of range returns 0, the same as an unset balance.
	/// </summary>
	protected override decimal GetBalance(int index)
	{
		if (0 <= index && index < StoreBase.BalanceSlotCount)
		{
			ArrayBackedStore store = this;
			return store.balanceSlots[index];
		}
		return 0;
	}
	protected override void SetBalance(int index, decimal balance)
	{
		if (0 <= index && index < StoreBase.BalanceSlotCount)
		{
			balanceSlots[index] = balance;
		}
	}
	/// <summary>
	/// Adds exactly one entry per call, so positions in recordList follow the order of the calls.
	/// The first type that matches wins, and only its header is added. A null element, or any type
	/// not tested below, adds a null entry instead of being skipped.
	/// </summary>
	protected override void AddToRecordList(StoreElement element)
	{
		NodeLink nodeLink = element as NodeLink;
		if (nodeLink != null)
		{
			recordList.Add(nodeLink.Record);
			return;
		}
		ValueOverrideRecord overrideRecord = element as ValueOverrideRecord;
		if (overrideRecord != null)
		{
			recordList.Add(overrideRecord.summary);
			return;
		}
		PricedRecordWrapper pricedWrapper = element as PricedRecordWrapper;
		if (pricedWrapper != null)
		{
			recordList.Add(pricedWrapper.Period);
			return;
		}
		PayloadLink payloadLink = element as PayloadLink;
		if (payloadLink != null)
		{
			recordList.Add(payloadLink.Record);
			return;
		}
		RecordWrapper wrapper = element as RecordWrapper;
		if (wrapper != null)
		{
			recordList.Add(wrapper.Contract);
			return;
		}
		StateProxy proxy = element as StateProxy;
		if (proxy != null)
		{
			recordList.Add(proxy.ProxyHeader);
			return;
		}
		SheetContext context = element as SheetContext;
		if (context != null)
		{
			recordList.Add(context.ContextHeader);
			return;
		}
		// A GroupSource adds its GroupEntry here, the same object AddToLinkList puts in linkList.
		GroupSource group = element as GroupSource;
		if (group != null)
		{
			recordList.Add(group.GroupEntry);
			return;
		}
		RowSource rowSource = element as RowSource;
		if (rowSource != null)
		{
			recordList.Add(rowSource.SourceHeader);
			return;
		}
		// This null placeholder keeps the list's count equal to the number of calls.
		recordList.Add(null);
	}
	/// <summary>
	/// Also adds one entry per call. A GroupSource adds its GroupEntry, and anything else,
	/// including null, adds null, so linkList positions stay in step with the calls.
	/// </summary>
	protected override void AddToLinkList(StoreGroup element)
	{
		GroupSource group = element as GroupSource;
		if (group == null)
		{
			linkList.Add(null);
			return;
		}
		linkList.Add(group.GroupEntry);
	}
}
