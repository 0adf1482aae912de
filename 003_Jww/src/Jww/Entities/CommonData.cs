/*
 * Acts as the base for drawing entities. Load copies the shared header of a native record into
 * abstract properties: a uint at offset 4, a byte at 8, and five ushorts at 10 through 18. Each
 * derived loader casts its record to CData and calls this first.
 */
namespace Jww.Entities;

public abstract class CommonData
{
	protected abstract uint Group { get; set; }

	protected abstract byte Category { get; set; }

	protected abstract ushort Pitch { get; set; }

	protected abstract ushort PenWidth { get; set; }

	protected abstract ushort LayerIndex { get; set; }

	protected abstract ushort GroupIndex { get; set; }

	protected abstract ushort Status { get; set; }

	internal unsafe void Load(CData* data)
	{
		Group = *(uint*)((nint)data + 4u);
		Category = *(byte*)((nint)data + 8u);
		Pitch = *(ushort*)((nint)data + 10u);
		PenWidth = *(ushort*)((nint)data + 12u);
		LayerIndex = *(ushort*)((nint)data + 14u);
		GroupIndex = *(ushort*)((nint)data + 16u);
		Status = *(ushort*)((nint)data + 18u);
	}
}
