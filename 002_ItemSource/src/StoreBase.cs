using System;
using System.Collections.Generic;

namespace StoreModel
{
	/// <summary>
	/// The drawing store a CAD file is read into: header values, layer groups and layers, pens,
	/// line and text styles in fixed slot arrays, and the drawing's elements and block definitions,
	/// each made by the factories below and handed to AddToRecordList and AddToLinkList.
	/// </summary>
	internal abstract class StoreBase
	{
		internal const int RecordSlotCount = 16;
		internal const int CellRowCount = 16;
		internal const int CellColumnCount = 16;
		internal const int TagSlotCount = 8;
		internal const int AmountSlotCount = 10;
		internal const int SlotItemCount = 400;
		internal const int ItemSlotCount = 400;
		internal const int EntrySlotCount = 100;
		internal const int LabelSlotCount = 257;
		internal const int NoteSlotCount = 33;
		internal const int CodeSlotCount = 33;
		internal const int ValueRowCount = 33;
		internal const int ValueColumnCount = 10;
		internal const int NodeSlotCount = 10;
		internal const int TotalSlotCount = 3;
		internal const int BalanceSlotCount = 3;

		private bool ready;

		/// <summary>
		/// The text of an image element begins with this mark; its file name and values follow,
		/// separated by commas.
		/// </summary>
		internal const string ImageMark = "^@BM";

		private List<NamedBlob> files = new List<NamedBlob>();

		protected internal abstract StoreRecord CreateRecord();
		protected internal abstract StoreCell CreateCell();
		protected internal abstract IItem CreateRecordKind();
		protected internal abstract StoreOverride CreateValueOverride();
		protected internal abstract IEntry CreateEntry();
		protected internal abstract IPayload CreatePayload();
		protected internal abstract StoreWrapper CreateWrapper();
		protected internal abstract PropertyProxyBase CreateProxy();
		protected internal abstract StoreTag CreateTagKind();
		protected internal abstract StoreGroup CreateGroup();
		protected internal abstract StoreScale CreateScale();
		protected internal abstract StoreCounters CreateCounters();
		protected internal abstract StoreGauge CreateGauge();
		protected internal abstract StoreMetrics CreateMetrics();
		protected internal abstract StoreNode CreateNode();
		protected internal abstract StoreText CreateTextBuffer();
		protected internal abstract StoreRowSource CreateRowSource();
		protected abstract uint FirstUIntValue { get; set; }
		protected abstract string FirstText { get; set; }
		protected abstract uint SecondUInt { get; set; }
		protected abstract uint ThirdUInt { get; set; }
		protected abstract StoreRecord GetRecord(int index);
		protected abstract void SetRecord(int index, StoreRecord record);
		protected abstract StoreCell GetCell(int row, int column);
		protected abstract void SetCell(int row, int column, StoreCell cell);
		protected abstract uint FourthUInt { get; set; }
		protected abstract uint FifthUInt { get; set; }
		protected abstract uint SixthUInt { get; set; }
		protected abstract uint SeventhUInt { get; set; }
		protected abstract uint EighthUInt { get; set; }
		protected abstract uint NinthUInt { get; set; }
		protected abstract decimal FirstDecimal { get; set; }
		protected abstract decimal SecondDecimal { get; set; }
		protected abstract decimal ThirdDecimal { get; set; }
		protected abstract uint TenthUInt { get; set; }
		protected abstract uint EleventhUInt { get; set; }
		protected abstract decimal FourthDecimal { get; set; }
		protected abstract decimal FifthDecimal { get; set; }
		protected abstract decimal SixthDecimal { get; set; }
		protected abstract decimal SeventhDecimal { get; set; }
		protected abstract decimal EighthDecimal { get; set; }
		protected abstract decimal NinthDecimal { get; set; }
		protected abstract decimal TenthDecimal { get; set; }
		protected abstract uint TwelfthUInt { get; set; }
		protected abstract decimal EleventhDecimal { get; set; }
		protected abstract decimal TwelfthDecimal { get; set; }
		protected abstract decimal ThirteenthDecimal { get; set; }
		protected abstract uint ThirteenthUInt { get; set; }
		protected abstract decimal FourteenthDecimal { get; set; }
		protected abstract decimal FifteenthDecimal { get; set; }
		protected abstract decimal SixteenthDecimal { get; set; }
		protected abstract decimal SeventeenthDecimal { get; set; }
		protected abstract decimal EighteenthDecimal { get; set; }
		protected abstract decimal NineteenthDecimal { get; set; }
		protected abstract StoreScale GetTag(int index);
		protected abstract void SetTag(int index, StoreScale scale);
		protected abstract decimal TwentiethDecimal { get; set; }
		protected abstract decimal TwentyFirstDecimal { get; set; }
		protected abstract decimal TwentySecondDecimal { get; set; }
		protected abstract uint FourteenthUInt { get; set; }
		protected abstract decimal TwentyThirdDecimal { get; set; }
		protected abstract decimal TwentyFourthDecimal { get; set; }
		protected abstract decimal TwentyFifthDecimal { get; set; }
		protected abstract uint FifteenthUInt { get; set; }
		protected abstract decimal GetAmount(int index);
		protected abstract void SetAmount(int index, decimal amount);
		protected abstract decimal TwentySixthDecimal { get; set; }
		protected abstract StoreCounters GetSlotItem(int index);
		protected abstract void SetSlotItem(int index, StoreCounters counters);
		protected abstract StoreGauge GetItem(int index);
		protected abstract void SetItem(int index, StoreGauge gauge);
		protected abstract StoreMetrics GetEntry(int index);
		protected abstract void SetEntry(int index, StoreMetrics metrics);
		protected abstract uint EighteenthUInt { get; set; }
		protected abstract uint NineteenthUInt { get; set; }
		protected abstract uint TwentiethUInt { get; set; }
		protected abstract uint TwentyFirstUInt { get; set; }
		protected abstract uint TwentySecondUInt { get; set; }
		protected abstract uint TwentyThirdUInt { get; set; }
		protected abstract uint TwentyFourthUInt { get; set; }
		protected abstract uint TwentyFifthUInt { get; set; }
		protected abstract uint TwentySixthUInt { get; set; }
		protected abstract uint TwentySeventhUInt { get; set; }
		protected abstract uint TwentyEighthUInt { get; set; }
		protected abstract uint TwentyNinthUInt { get; set; }
		protected abstract uint ThirtiethUInt { get; set; }
		protected abstract uint ThirtyFirstUInt { get; set; }
		protected abstract uint ThirtySecondUInt { get; set; }
		protected abstract uint ThirtyThirdUInt { get; set; }
		protected abstract decimal TwentySeventhDecimal { get; set; }
		protected abstract decimal ThirtyFifthDecimal { get; set; }
		protected abstract decimal ThirtyThirdDecimal { get; set; }
		protected abstract decimal ThirtyFourthDecimal { get; set; }
		protected abstract decimal TwentyEighthDecimal { get; set; }
		protected abstract decimal TwentyNinthDecimal { get; set; }
		protected abstract decimal ThirtiethDecimal { get; set; }
		protected abstract decimal ThirtyFirstDecimal { get; set; }
		protected abstract decimal ThirtySecondDecimal { get; set; }
		protected abstract uint SixteenthUInt { get; set; }
		protected abstract uint SeventeenthUInt { get; set; }
		protected abstract string GetLabel(int index);
		protected abstract void SetLabel(int index, string label);
		protected abstract string GetNote(int index);
		protected abstract void SetNote(int index, string note);
		protected abstract uint GetCode(int index);
		protected abstract void SetCode(int index, uint code);
		protected abstract decimal GetValue(int row, int column);
		protected abstract void SetValue(int row, int column, decimal value);
		protected abstract StoreNode GetNode(int index);
		protected abstract void SetNode(int index, StoreNode node);
		protected abstract decimal ThirtySixthDecimal { get; set; }
		protected abstract decimal ThirtySeventhDecimal { get; set; }
		protected abstract decimal ThirtyEighthDecimal { get; set; }
		protected abstract uint ThirtyFourthUInt { get; set; }
		protected abstract uint ThirtyFifthUInt { get; set; }
		protected abstract decimal ThirtyNinthDecimal { get; set; }
		protected abstract decimal FortiethDecimal { get; set; }
		protected abstract uint ThirtySixthUInt { get; set; }
		protected abstract decimal GetTotal(int index);
		protected abstract void SetTotal(int index, decimal total);
		protected abstract decimal GetBalance(int index);
		protected abstract void SetBalance(int index, decimal balance);
		protected abstract void AddToRecordList(StoreElement element);
		protected abstract void AddToLinkList(StoreGroup element);

		/// <summary>
		/// A double as a decimal; values a decimal cannot hold (NaN, infinities, beyond its range)
		/// become 0.
		/// </summary>
		internal static decimal ToDecimal(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value) || Math.Abs(value) >= 7.9e28)
			{
				return 0m;
			}
			return (decimal)value;
		}

		/// <summary>
		/// Reads the drawing file at key into the slots and lists. Returns 0 when the file was
		/// read, 1 when it is not a drawing file or cannot be read. flag and option are kept for the
		/// callers of the native reader; the whole file is always read.
		/// </summary>
		protected int LookupCore(string key, bool flag, string option)
		{
			ready = false;
			SaveFile file = new SaveFile();
			if (string.IsNullOrEmpty(key) || !file.Load(key))
			{
				return 1;
			}
			FirstUIntValue = file.Version;
			FirstText = file.Title;
			SecondUInt = file.Mode;
			ThirdUInt = file.Level;
			for (int i = 0; i < RecordSlotCount; i++)
			{
				StoreRecord record = CreateRecord();
				record.Load(file.Sections[i]);
				SetRecord(i, record);
				for (int j = 0; j < CellColumnCount; j++)
				{
					StoreCell cell = CreateCell();
					cell.Load(file.Cells[i, j]);
					SetCell(i, j, cell);
				}
			}
			FourthUInt = file.Seed;
			FifthUInt = file.TickCount;
			SixthUInt = file.TurnCount;
			SeventhUInt = file.LifeCount;
			EighthUInt = file.Score;
			NinthUInt = file.Bonus;
			FirstDecimal = ToDecimal(file.OffsetX);
			SecondDecimal = ToDecimal(file.OffsetY);
			ThirdDecimal = ToDecimal(file.OffsetZ);
			TenthUInt = file.Phase;
			EleventhUInt = file.Cycle;
			FourthDecimal = ToDecimal(file.Scale);
			FifthDecimal = ToDecimal(file.Rate);
			SixthDecimal = ToDecimal(file.Limit);
			SeventhDecimal = ToDecimal(file.Drift);
			EighthDecimal = ToDecimal(file.Weight);
			NinthDecimal = ToDecimal(file.Energy);
			TenthDecimal = ToDecimal(file.Heat);
			TwelfthUInt = file.Density;
			EleventhDecimal = ToDecimal(file.Pressure);
			TwelfthDecimal = ToDecimal(file.BiasA);
			ThirteenthDecimal = ToDecimal(file.BiasB);
			ThirteenthUInt = file.Marker;
			FourteenthDecimal = ToDecimal(file.AlphaLevel);
			FifteenthDecimal = ToDecimal(file.BetaLevel);
			SixteenthDecimal = ToDecimal(file.GammaLevel);
			SeventeenthDecimal = ToDecimal(file.DeltaLevel);
			EighteenthDecimal = ToDecimal(file.EpsilonLevel);
			NineteenthDecimal = ToDecimal(file.ZetaLevel);
			for (int i = 0; i < TagSlotCount; i++)
			{
				StoreScale scale = CreateScale();
				scale.Load(file.Tracks[i]);
				SetTag(i, scale);
			}
			TwentiethDecimal = ToDecimal(file.EtaLevel);
			TwentyFirstDecimal = ToDecimal(file.ThetaLevel);
			TwentySecondDecimal = ToDecimal(file.IotaLevel);
			FourteenthUInt = file.KappaCount;
			TwentyThirdDecimal = ToDecimal(file.LambdaValue);
			TwentyFourthDecimal = ToDecimal(file.MuValue);
			TwentyFifthDecimal = ToDecimal(file.NuValue);
			FifteenthUInt = file.XiCount;
			for (int i = 0; i < AmountSlotCount; i++)
			{
				SetAmount(i, ToDecimal(file.Values[i]));
			}
			TwentySixthDecimal = ToDecimal(file.OmicronValue);
			for (int i = 0; i < SlotItemCount; i++)
			{
				StoreCounters counters = CreateCounters();
				counters.Load(file.Sizes[i]);
				SetSlotItem(i, counters);
			}
			for (int i = 0; i < ItemSlotCount; i++)
			{
				StoreGauge gauge = CreateGauge();
				gauge.Load(file.Pairs[i]);
				SetItem(i, gauge);
			}
			for (int i = 0; i < EntrySlotCount; i++)
			{
				StoreMetrics metrics = CreateMetrics();
				metrics.Load(file.Records[i]);
				SetEntry(i, metrics);
			}
			EighteenthUInt = file.PiCount;
			NineteenthUInt = file.RhoCount;
			TwentiethUInt = file.SigmaCount;
			TwentyFirstUInt = file.TauCount;
			TwentySecondUInt = file.UpsilonCount;
			TwentyThirdUInt = file.PhiCount;
			TwentyFourthUInt = file.ChiCount;
			TwentyFifthUInt = file.PsiCount;
			TwentySixthUInt = file.OmegaCount;
			TwentySeventhUInt = file.SlotCount;
			TwentyEighthUInt = file.GroupCount;
			TwentyNinthUInt = file.IndexValue;
			ThirtiethUInt = file.Rank;
			ThirtyFirstUInt = file.Tier;
			ThirtySecondUInt = file.StageCount;
			ThirtyThirdUInt = file.RoundCount;
			TwentySeventhDecimal = ToDecimal(file.Ratio);
			ThirtyFifthDecimal = ToDecimal(file.Factor);
			ThirtyThirdDecimal = ToDecimal(file.Margin);
			ThirtyFourthDecimal = ToDecimal(file.Span);
			TwentyEighthDecimal = ToDecimal(file.Spacing);
			TwentyNinthDecimal = ToDecimal(file.Offset);
			ThirtiethDecimal = ToDecimal(file.Velocity);
			ThirtyFirstDecimal = ToDecimal(file.Acceleration);
			ThirtySecondDecimal = ToDecimal(file.Torque);
			SixteenthUInt = file.FlagsA;
			SeventeenthUInt = file.Checksum;
			for (int i = 0; i < LabelSlotCount; i++)
			{
				SetLabel(i, file.Texts[i]);
			}
			for (int i = 0; i < NoteSlotCount; i++)
			{
				SetNote(i, file.Labels[i]);
				SetCode(i, file.Counts[i]);
				for (int j = 0; j < ValueColumnCount; j++)
				{
					SetValue(i, j, ToDecimal(file.Matrix[i, j]));
				}
			}
			for (int i = 0; i < NodeSlotCount; i++)
			{
				StoreNode node = CreateNode();
				node.Load(file.Bands[i]);
				SetNode(i, node);
			}
			ThirtySixthDecimal = ToDecimal(file.Tilt);
			ThirtySeventhDecimal = ToDecimal(file.Roll);
			ThirtyEighthDecimal = ToDecimal(file.Yaw);
			ThirtyFourthUInt = file.Hue;
			ThirtyFifthUInt = file.Tone;
			ThirtyNinthDecimal = ToDecimal(file.Gain);
			FortiethDecimal = ToDecimal(file.Volume);
			ThirtySixthUInt = file.Mask;
			for (int i = 0; i < TotalSlotCount; i++)
			{
				SetTotal(i, ToDecimal(file.Ranges[i]));
				SetBalance(i, ToDecimal(file.Extents[i]));
			}
			files = file.Files;
			foreach (SerializableElement source in file.Header)
			{
				StoreElement element = CreateElement(source);
				if (element != null)
				{
					AddToRecordList(element);
				}
			}
			foreach (NamedRecord source in file.Footer)
			{
				StoreGroup group = CreateGroup();
				group.Load(source);
				foreach (SerializableElement child in source.Details)
				{
					StoreElement element = CreateElement(child);
					if (element != null)
					{
						group.AddChild(element);
					}
				}
				AddToLinkList(group);
			}
			ready = true;
			return 0;
		}

		/// <summary>
		/// The store element for one file element, made by the matching factory; null for a kind
		/// the store does not keep.
		/// </summary>
		internal StoreElement CreateElement(SerializableElement source)
		{
			LineSegment line = source as LineSegment;
			if (line != null)
			{
				IItem item = CreateRecordKind();
				item.Load(line);
				return item;
			}
			EllipseArcElement arc = source as EllipseArcElement;
			if (arc != null)
			{
				StoreOverride record = CreateValueOverride();
				record.Load(arc);
				return record;
			}
			SerializedBounds2 point = source as SerializedBounds2;
			if (point != null)
			{
				IEntry entry = CreateEntry();
				entry.Load(point);
				return entry;
			}
			ExtendedRecord text = source as ExtendedRecord;
			if (text != null && text.Caption != null && text.Caption.StartsWith(ImageMark, StringComparison.Ordinal))
			{
				StoreRowSource row = CreateRowSource();
				row.Load(text, files);
				return row;
			}
			if (text != null)
			{
				IPayload payload = CreatePayload();
				payload.Load(text);
				return payload;
			}
			LayoutState dimension = source as LayoutState;
			if (dimension != null)
			{
				StoreWrapper wrapper = CreateWrapper();
				wrapper.Load(dimension, this);
				return wrapper;
			}
			SerializedBounds solid = source as SerializedBounds;
			if (solid != null)
			{
				PropertyProxyBase proxy = CreateProxy();
				proxy.Load(solid);
				return proxy;
			}
			BoundsRecord reference = source as BoundsRecord;
			if (reference != null)
			{
				StoreTag tag = CreateTagKind();
				tag.Load(reference);
				return tag;
			}
			return null;
		}

		protected bool IsReadyCore()
		{
			return ready;
		}
	}
}
