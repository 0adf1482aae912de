/*
 * Reads and writes a binary save format where every field sits at a fixed position, so Load and
 * Save walk the same fields in the same order and any change to one must be mirrored in the other.
 * Both first register element types with the serializer, then handle an 8-character signature, a
 * version, scalar fields and fixed-size arrays, the Header and Footer lists, and a counted list of
 * named blobs. Load branches on the stored version for fields present from version 300, while Save
 * always writes version 700. The loaded flag is set only when a Load completes.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds one save in memory; the array sizes fix how many slots exist, but Load and Save touch only
/// part of Sizes, Pairs and Records, leaving the other slots as they are.
/// </summary>
sealed class SaveFile
{
	/// <summary>
	/// Cleared only after the signature check passes and set at the end of a successful Load, so a
	/// file with the wrong signature leaves the previous value.
	/// </summary>
	private bool loaded;
	/// <summary>
	/// Filled by Load from the file; Save ignores it and always writes 700.
	/// </summary>
	public uint Version;
	public string Title;
	public uint Mode;
	public uint Level;
	public uint Seed;
	public uint TickCount;
	public uint TurnCount;
	public uint LifeCount;
	public uint Score;
	public uint Bonus;
	public double OffsetX;
	public double OffsetY;
	public double OffsetZ;
	public uint Phase;
	public uint Cycle;
	public double Scale;
	public double Rate;
	public double Limit;
	public double Drift;
	public double Weight;
	public double Energy;
	public double Heat;
	public uint Density;
	public double Pressure;
	public double BiasA;
	public double BiasB;
	public uint Marker;
	public double AlphaLevel;
	public double BetaLevel;
	public double GammaLevel;
	public double DeltaLevel;
	public double EpsilonLevel;
	public double ZetaLevel;
	public double EtaLevel;
	public double ThetaLevel;
	public double IotaLevel;
	public uint KappaCount;
	public double LambdaValue;
	public double MuValue;
	public double NuValue;
	public uint XiCount;
	public double OmicronValue;
	public uint PiCount;
	public uint RhoCount;
	public uint SigmaCount;
	public uint TauCount;
	public uint UpsilonCount;
	public uint PhiCount;
	public uint ChiCount;
	public uint PsiCount;
	public uint OmegaCount;
	public uint SlotCount;
	public uint GroupCount;
	public uint IndexValue;
	public uint Rank;
	public uint Tier;
	public uint StageCount;
	public uint RoundCount;
	public double Ratio;
	public double Factor;
	public double Margin;
	public double Span;
	public double Spacing;
	public double Offset;
	public double Velocity;
	public double Acceleration;
	public double Torque;
	public uint FlagsA;
	public uint Checksum;
	public double Tilt;
	public double Roll;
	public double Yaw;
	public uint Hue;
	public uint Tone;
	public double Gain;
	public double Volume;
	public uint Mask;
	/// <summary>
	/// Sections and Cells are filled in two passes: numeric fields first, interleaved per section,
	/// and all names later in the stream.
	/// </summary>
	public ColumnRecord[] Sections = new ColumnRecord[16];
	public NameEntry[,] Cells = new NameEntry[16, 16];
	public Transform[] Tracks = new Transform[8];
	public double[] Values = new double[10];
	/// <summary>
	/// Sizes and Pairs use slots 0-9 and 100-356; Records uses 2-9, 11-15, 16-19 and 30-62.
	/// </summary>
	public SizePair[] Sizes = new SizePair[400];
	public TimedSample[] Pairs = new TimedSample[400];
	public IndexBlock[] Records = new IndexBlock[100];
	/// <summary>
	/// Texts has 257 slots and Labels and Counts have 33, matching the inclusive loops i &lt;= 256
	/// and i &lt;= 32 in Load and Save.
	/// </summary>
	public string[] Texts = new string[257];
	public string[] Labels = new string[33];
	public uint[] Counts = new uint[33];
	public double[,] Matrix = new double[33, 10];
	public SpatialSample[] Bands = new SpatialSample[10];
	public double[] Ranges = new double[3];
	public double[] Extents = new double[3];
	public EntryList Header = new EntryList();
	public ValueList Footer = new ValueList();
	public List<NamedBlob> Files = new List<NamedBlob>();

	public SaveFile()
	{
	}

	/// <summary>
	/// Load's result is discarded here; callers must check IsLoaded to learn whether the file was
	/// read.
	/// </summary>
	public SaveFile(string path)
	{
		Load(path);
	}

	/// <summary>
	/// Maps each class id string to its element type; the key for ExtendedRecord is the one its
	/// ClassId returns. Load and Save both call this before reading or writing any data.
	/// </summary>
	private static void RegisterTypes(BinarySerializer serializer)
	{
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420274), typeof(LineSegment));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420337), typeof(BoundsRecord));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420322), typeof(EllipseArcElement));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420242), typeof(NamedRecord));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420226), typeof(ExtendedRecord));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420660), typeof(SerializedBounds));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420257), typeof(LayoutState));
		serializer.TypeRegistry.Add(StringResourceLoader.LookupString(-622420687), typeof(SerializedBounds2));
	}

	/// <summary>
	/// Returns false on a wrong signature, on any exception, or on a blob length out of range;
	/// fields read before the failure keep their new values, as nothing is rolled back.
	/// </summary>
	public bool Load(string path)
	{
		try
		{
			using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
			{
				BinarySerializer serializer = new BinarySerializer(stream, AccessMode.Read);
				RegisterTypes(serializer);

				string text;
				// The signature is read at a fixed length of 8 and compared case-sensitively with
				// the resource string Save writes at the same length.
				serializer.ReadString(out text, 8);
				if (string.Compare(text, StringResourceLoader.LookupString(-622420554)) != 0)
				{
					return false;
				}

				loaded = false;
				serializer.Read(out Version);
				serializer.ReadString(out Title, 0);
				serializer.Read(out Mode);
				serializer.Read(out Level);

				// Each section's four fields are followed by its 16 cells' offset and length, so
				// this block holds 16 × 36 = 576 values before any names.
				for (int i = 0; i < 16; i++)
				{
					serializer.Read(out Sections[i].Start);
					serializer.Read(out Sections[i].End);
					serializer.Read(out Sections[i].Weight);
					serializer.Read(out Sections[i].Flags);
					for (int j = 0; j < 16; j++)
					{
						serializer.Read(out Cells[i, j].Offset);
						serializer.Read(out Cells[i, j].Length);
					}
				}

				// Matches the fourteen zero uints Save writes at this point (14 × 4 = 56 bytes).
				serializer.SkipBytes(56);
				serializer.Read(out Seed);
				serializer.Read(out TickCount);
				serializer.Read(out TurnCount);
				serializer.Read(out LifeCount);
				serializer.Read(out Score);
				// Skips the single zero uint Save writes between Score and Bonus.
				serializer.SkipBytes(4);
				serializer.Read(out Bonus);
				serializer.Read(out OffsetX);
				serializer.Read(out OffsetY);
				serializer.Read(out OffsetZ);
				serializer.Read(out Phase);
				serializer.Read(out Cycle);
				serializer.Read(out Scale);
				serializer.Read(out Rate);
				serializer.Read(out Limit);
				serializer.Read(out Drift);
				serializer.Read(out Weight);

				// Cell names come row by row, i outer and j inner, then the 16 section labels;
				// Save uses the same order.
				for (int i = 0; i < 16; i++)
				{
					for (int j = 0; j < 16; j++)
					{
						serializer.ReadString(out Cells[i, j].Name, 0);
					}
				}
				for (int i = 0; i < 16; i++)
				{
					serializer.ReadString(out Sections[i].Label, 0);
				}

				serializer.Read(out Energy);
				serializer.Read(out Heat);
				serializer.Read(out Density);
				serializer.Read(out Pressure);
				// BiasA and BiasB exist only from version 300. The stored BiasB is twice the
				// in-memory value: a stored 3.0 loads as 1.5, and Save writes 1.5 × 2 = 3.0 back.
				if (Version >= 300u)
				{
					serializer.Read(out BiasA);
					serializer.Read(out BiasB);
					BiasB /= 2d;
				}
				else
				{
					BiasA = 0d;
					BiasB = 0d;
				}
				serializer.Read(out Marker);
				serializer.Read(out AlphaLevel);
				serializer.Read(out BetaLevel);
				serializer.Read(out GammaLevel);
				serializer.Read(out DeltaLevel);
				serializer.Read(out EpsilonLevel);
				serializer.Read(out ZetaLevel);

				// Before version 300 only four tracks of three values are stored, without Mode;
				// with Version 250, tracks 0-3 are read with Mode 0 and tracks 4-7 are zeroed.
				int trackCount = Version >= 300u ? 8 : 4;
				for (int i = 0; i < 8; i++)
				{
					if (i < trackCount)
					{
						serializer.Read(out Tracks[i].OffsetX);
						serializer.Read(out Tracks[i].OffsetY);
						serializer.Read(out Tracks[i].Scale);
						if (Version >= 300u)
						{
							serializer.Read(out Tracks[i].Mode);
						}
						else
						{
							Tracks[i].Mode = 0u;
						}
					}
					else
					{
						Tracks[i].OffsetX = 0d;
						Tracks[i].OffsetY = 0d;
						Tracks[i].Scale = 0d;
						Tracks[i].Mode = 0u;
					}
				}

				// The Eta to Xi block is present only in files of version 300 and later.
				if (Version >= 300u)
				{
					serializer.Read(out EtaLevel);
					serializer.Read(out ThetaLevel);
					serializer.Read(out IotaLevel);
					serializer.Read(out KappaCount);
					serializer.Read(out LambdaValue);
					serializer.Read(out MuValue);
					serializer.Read(out NuValue);
					serializer.Read(out XiCount);
				}
				else
				{
					NuValue = 0d;
					XiCount = 0u;
				}

				for (int i = 0; i < 10; i++)
				{
					serializer.Read(out Values[i]);
				}
				serializer.Read(out OmicronValue);
				for (int i = 0; i < 10; i++)
				{
					serializer.Read(out Sizes[i].Width);
					serializer.Read(out Sizes[i].Height);
				}
				for (int i = 0; i < 10; i++)
				{
					serializer.Read(out Pairs[i].Index);
					serializer.Read(out Pairs[i].Count);
					serializer.Read(out Pairs[i].Duration);
				}
				// Records are read in three index ranges with gaps at 0-1 and 10; slots 11-15
				// carry two extra fields, StartIndex and EndIndex, so these ranges must stay in
				// step with Save.
				for (int i = 2; i <= 9; i++)
				{
					serializer.Read(out Records[i].FirstRow);
					serializer.Read(out Records[i].LastRow);
					serializer.Read(out Records[i].FirstColumn);
					serializer.Read(out Records[i].LastColumn);
				}
				for (int i = 11; i <= 15; i++)
				{
					serializer.Read(out Records[i].FirstRow);
					serializer.Read(out Records[i].StartIndex);
					serializer.Read(out Records[i].FirstColumn);
					serializer.Read(out Records[i].EndIndex);
					serializer.Read(out Records[i].LastColumn);
				}
				for (int i = 16; i <= 19; i++)
				{
					serializer.Read(out Records[i].FirstRow);
					serializer.Read(out Records[i].LastRow);
					serializer.Read(out Records[i].FirstColumn);
					serializer.Read(out Records[i].LastColumn);
				}

				serializer.Read(out PiCount);
				serializer.Read(out RhoCount);
				serializer.Read(out SigmaCount);
				serializer.Read(out TauCount);
				serializer.Read(out UpsilonCount);
				serializer.Read(out PhiCount);
				serializer.Read(out ChiCount);
				serializer.Read(out PsiCount);
				serializer.Read(out OmegaCount);
				serializer.Read(out SlotCount);
				serializer.Read(out GroupCount);
				serializer.Read(out IndexValue);
				serializer.Read(out Rank);
				serializer.Read(out Tier);
				serializer.Read(out StageCount);
				serializer.Read(out RoundCount);
				serializer.Read(out Ratio);
				serializer.Read(out Factor);
				serializer.Read(out Margin);
				serializer.Read(out Span);
				serializer.Read(out Spacing);
				serializer.Read(out Offset);
				serializer.Read(out Velocity);
				serializer.Read(out Acceleration);
				serializer.Read(out Torque);
				serializer.Read(out FlagsA);
				serializer.Read(out Checksum);

				// Inclusive bounds: 257 size pairs go to Sizes[100..356], and the next loop reads
				// each of the 257 texts together with Pairs[100..356].
				for (int i = 0; i <= 256; i++)
				{
					serializer.Read(out Sizes[100 + i].Width);
					serializer.Read(out Sizes[100 + i].Height);
				}
				for (int i = 0; i <= 256; i++)
				{
					serializer.ReadString(out Texts[i], 0);
					serializer.Read(out Pairs[100 + i].Index);
					serializer.Read(out Pairs[100 + i].Count);
					serializer.Read(out Pairs[100 + i].Duration);
				}
				// 33 records land in Records[30..62], followed by 33 labels, each with a count and
				// a row of 10 matrix values.
				for (int i = 0; i <= 32; i++)
				{
					serializer.Read(out Records[30 + i].FirstRow);
					serializer.Read(out Records[30 + i].LastRow);
					serializer.Read(out Records[30 + i].FirstColumn);
					serializer.Read(out Records[30 + i].LastColumn);
				}
				for (int i = 0; i <= 32; i++)
				{
					serializer.ReadString(out Labels[i], 0);
					serializer.Read(out Counts[i]);
					for (int j = 0; j < 10; j++)
					{
						serializer.Read(out Matrix[i, j]);
					}
				}
				for (int i = 0; i < 10; i++)
				{
					serializer.Read(out Bands[i].X);
					serializer.Read(out Bands[i].Y);
					serializer.Read(out Bands[i].Z);
					serializer.Read(out Bands[i].Kind);
				}

				serializer.Read(out Tilt);
				serializer.Read(out Roll);
				serializer.Read(out Yaw);
				serializer.Read(out Hue);
				serializer.Read(out Tone);
				serializer.Read(out Gain);
				serializer.Read(out Volume);
				serializer.Read(out Mask);
				for (int i = 0; i < 3; i++)
				{
					serializer.Read(out Ranges[i]);
				}
				for (int i = 0; i < 3; i++)
				{
					serializer.Read(out Extents[i]);
				}

				// The same calls close the fixed part in Save, so the Header and Footer data sits
				// between the fixed fields and the file list in both directions.
				Header.SerializeEntries(serializer);
				Footer.SerializeValues(serializer);

				// Cleared before reading, so blobs from an earlier Load are dropped even if this
				// one fails part way.
				Files.Clear();
				uint fileCount;
				serializer.Read(out fileCount);
				for (int i = 0; i < fileCount; i++)
				{
					serializer.ReadString(out text, 0);
					int length;
					serializer.Read(out length);
					// A negative length, or one larger than the whole stream, ends the load with
					// false before any buffer is allocated.
					if (length < 0 || length > stream.Length)
					{
						return false;
					}
					byte[] data = new byte[length];
					serializer.ReadBuffer(data);
					// The extension is compared case-insensitively with the suffix Save appends;
					// on a match the data is decompressed and the last three characters are cut
					// from the name.
					if (string.Compare(Path.GetExtension(text), StringResourceLoader.LookupString(-622420564), true) == 0)
					{
						data = GZipHelper.Decompress(data);
						text = text.Substring(0, text.Length - 3);
					}
					Files.Add(new NamedBlob(text, data));
				}
			}
		}
		catch
		{
			return false;
		}

		// Reached only when no return or exception occurred above.
		loaded = true;
		return true;
	}

	/// <summary>
	/// Creates or overwrites the file and writes the newest layout; any exception gives false and
	/// may leave a partly written file.
	/// </summary>
	public bool Save(string path)
	{
		try
		{
			using (FileStream stream = File.Open(path, FileMode.Create))
			{
				BinarySerializer serializer = new BinarySerializer(stream, AccessMode.Write);
				RegisterTypes(serializer);

				serializer.WriteString(StringResourceLoader.LookupString(-622420554), 8);
				// Writes 700 rather than Version, so the version-300 fields and all eight tracks
				// with Mode are always written.
				serializer.Write(700u);
				serializer.WriteString(Title, 0);
				serializer.Write(Mode);
				serializer.Write(Level);

				for (int i = 0; i < 16; i++)
				{
					serializer.Write(Sections[i].Start);
					serializer.Write(Sections[i].End);
					serializer.Write(Sections[i].Weight);
					serializer.Write(Sections[i].Flags);
					for (int j = 0; j < 16; j++)
					{
						serializer.Write(Cells[i, j].Offset);
						serializer.Write(Cells[i, j].Length);
					}
				}

				// Fourteen zero uints, which Load skips as 56 bytes.
				for (int i = 0; i < 14; i++)
				{
					serializer.Write(0u);
				}
				serializer.Write(Seed);
				serializer.Write(TickCount);
				serializer.Write(TurnCount);
				serializer.Write(LifeCount);
				serializer.Write(Score);
				serializer.Write(0u);
				serializer.Write(Bonus);
				serializer.Write(OffsetX);
				serializer.Write(OffsetY);
				serializer.Write(OffsetZ);
				serializer.Write(Phase);
				serializer.Write(Cycle);
				serializer.Write(Scale);
				serializer.Write(Rate);
				serializer.Write(Limit);
				serializer.Write(Drift);
				serializer.Write(Weight);

				for (int i = 0; i < 16; i++)
				{
					for (int j = 0; j < 16; j++)
					{
						serializer.WriteString(Cells[i, j].Name, 0);
					}
				}
				for (int i = 0; i < 16; i++)
				{
					serializer.WriteString(Sections[i].Label, 0);
				}

				serializer.Write(Energy);
				serializer.Write(Heat);
				serializer.Write(Density);
				serializer.Write(Pressure);
				serializer.Write(BiasA);
				// Doubled to undo the halving applied in Load.
				serializer.Write(BiasB * 2d);
				serializer.Write(Marker);
				serializer.Write(AlphaLevel);
				serializer.Write(BetaLevel);
				serializer.Write(GammaLevel);
				serializer.Write(DeltaLevel);
				serializer.Write(EpsilonLevel);
				serializer.Write(ZetaLevel);

				for (int i = 0; i < 8; i++)
				{
					serializer.Write(Tracks[i].OffsetX);
					serializer.Write(Tracks[i].OffsetY);
					serializer.Write(Tracks[i].Scale);
					serializer.Write(Tracks[i].Mode);
				}

				serializer.Write(EtaLevel);
				serializer.Write(ThetaLevel);
				serializer.Write(IotaLevel);
				serializer.Write(KappaCount);
				serializer.Write(LambdaValue);
				serializer.Write(MuValue);
				serializer.Write(NuValue);
				serializer.Write(XiCount);

				for (int i = 0; i < 10; i++)
				{
					serializer.Write(Values[i]);
				}
				serializer.Write(OmicronValue);
				for (int i = 0; i < 10; i++)
				{
					serializer.Write(Sizes[i].Width);
					serializer.Write(Sizes[i].Height);
				}
				for (int i = 0; i < 10; i++)
				{
					serializer.Write(Pairs[i].Index);
					serializer.Write(Pairs[i].Count);
					serializer.Write(Pairs[i].Duration);
				}
				for (int i = 2; i <= 9; i++)
				{
					serializer.Write(Records[i].FirstRow);
					serializer.Write(Records[i].LastRow);
					serializer.Write(Records[i].FirstColumn);
					serializer.Write(Records[i].LastColumn);
				}
				for (int i = 11; i <= 15; i++)
				{
					serializer.Write(Records[i].FirstRow);
					serializer.Write(Records[i].StartIndex);
					serializer.Write(Records[i].FirstColumn);
					serializer.Write(Records[i].EndIndex);
					serializer.Write(Records[i].LastColumn);
				}
				for (int i = 16; i <= 19; i++)
				{
					serializer.Write(Records[i].FirstRow);
					serializer.Write(Records[i].LastRow);
					serializer.Write(Records[i].FirstColumn);
					serializer.Write(Records[i].LastColumn);
				}

				serializer.Write(PiCount);
				serializer.Write(RhoCount);
				serializer.Write(SigmaCount);
				serializer.Write(TauCount);
				serializer.Write(UpsilonCount);
				serializer.Write(PhiCount);
				serializer.Write(ChiCount);
				serializer.Write(PsiCount);
				serializer.Write(OmegaCount);
				serializer.Write(SlotCount);
				serializer.Write(GroupCount);
				serializer.Write(IndexValue);
				serializer.Write(Rank);
				serializer.Write(Tier);
				serializer.Write(StageCount);
				serializer.Write(RoundCount);
				serializer.Write(Ratio);
				serializer.Write(Factor);
				serializer.Write(Margin);
				serializer.Write(Span);
				serializer.Write(Spacing);
				serializer.Write(Offset);
				serializer.Write(Velocity);
				serializer.Write(Acceleration);
				serializer.Write(Torque);
				serializer.Write(FlagsA);
				serializer.Write(Checksum);

				for (int i = 0; i <= 256; i++)
				{
					serializer.Write(Sizes[100 + i].Width);
					serializer.Write(Sizes[100 + i].Height);
				}
				for (int i = 0; i <= 256; i++)
				{
					serializer.WriteString(Texts[i], 0);
					serializer.Write(Pairs[100 + i].Index);
					serializer.Write(Pairs[100 + i].Count);
					serializer.Write(Pairs[100 + i].Duration);
				}
				for (int i = 0; i <= 32; i++)
				{
					serializer.Write(Records[30 + i].FirstRow);
					serializer.Write(Records[30 + i].LastRow);
					serializer.Write(Records[30 + i].FirstColumn);
					serializer.Write(Records[30 + i].LastColumn);
				}
				for (int i = 0; i <= 32; i++)
				{
					serializer.WriteString(Labels[i], 0);
					serializer.Write(Counts[i]);
					for (int j = 0; j < 10; j++)
					{
						serializer.Write(Matrix[i, j]);
					}
				}
				for (int i = 0; i < 10; i++)
				{
					serializer.Write(Bands[i].X);
					serializer.Write(Bands[i].Y);
					serializer.Write(Bands[i].Z);
					serializer.Write(Bands[i].Kind);
				}

				serializer.Write(Tilt);
				serializer.Write(Roll);
				serializer.Write(Yaw);
				serializer.Write(Hue);
				serializer.Write(Tone);
				serializer.Write(Gain);
				serializer.Write(Volume);
				serializer.Write(Mask);
				for (int i = 0; i < 3; i++)
				{
					serializer.Write(Ranges[i]);
				}
				for (int i = 0; i < 3; i++)
				{
					serializer.Write(Extents[i]);
				}

				Header.SerializeEntries(serializer);
				Footer.SerializeValues(serializer);

				// The count is written even when zero, and Load then reads no blobs.
				serializer.Write((uint)Files.Count);
				if (Files.Count > 0)
				{
					foreach (NamedBlob file in Files)
					{
						// Every blob is written compressed, under its name plus the suffix Load
						// checks for, with the compressed length ahead of the bytes.
						serializer.WriteString(file.Name + StringResourceLoader.LookupString(-622420564), 0);
						byte[] data = GZipHelper.Compress(file.Data);
						serializer.Write(data.Length);
						serializer.Write(data);
					}
				}
			}
		}
		catch
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// False for a new SaveFile and for one that has only been saved; true only after a Load has
	/// completed.
	/// </summary>
	public bool IsLoaded()
	{
		return loaded;
	}
}
