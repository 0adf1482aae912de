/*
 * Loads a native record that embeds other records at fixed offsets. After its own header, it
 * creates a line, a text, two more lines and four points through the DataFactory, and each one
 * loads its own slice of the same memory. Style is a ushort at 184, between the text and the
 * leader.
 */
namespace Jww.Entities;

public abstract class MeasureData : CommonData
{
	protected abstract LineData Start { get; set; }

	protected abstract TextData Label { get; set; }

	protected abstract ushort Style { get; set; }

	protected abstract LineData Leader { get; set; }

	protected abstract LineData Border { get; set; }

	protected abstract DimensionData Dimension1 { get; set; }

	protected abstract DimensionData Dimension2 { get; set; }

	protected abstract DimensionData Dimension3 { get; set; }

	protected abstract DimensionData Dimension4 { get; set; }

	internal unsafe void Load(DataFactory factory, CDataSunpou* data)
	{
		// This resolves to CommonData.Load and fills only this object's header. The spans match
		// what each loader reads: 56 bytes per line (24 to 80), 104 for the text (80 to 184), and
		// 64 per point.
		Load((CData*)data);
		Start = factory.CreateLineData();
		Start.Load((CDataSen*)((nint)data + 24u));
		Label = factory.CreateTextData();
		Label.Load((CDataMoji*)((nint)data + 80u));
		Style = *(ushort*)((nint)data + 184u);
		Leader = factory.CreateLineData();
		Leader.Load((CDataSen*)((nint)data + 192u));
		Border = factory.CreateLineData();
		Border.Load((CDataSen*)((nint)data + 248u));
		Dimension1 = factory.CreateDimensionData();
		Dimension1.Load((CDataTen*)((nint)data + 304u));
		Dimension2 = factory.CreateDimensionData();
		Dimension2.Load((CDataTen*)((nint)data + 368u));
		Dimension3 = factory.CreateDimensionData();
		Dimension3.Load((CDataTen*)((nint)data + 432u));
		Dimension4 = factory.CreateDimensionData();
		Dimension4.Load((CDataTen*)((nint)data + 496u));
	}
}
