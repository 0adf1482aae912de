namespace StoreModel
{
	/// <summary>
	/// A line element: the common header, both end points and the length.
	/// </summary>
	internal abstract class IItem : StoreElement
	{
		protected abstract uint Group { get; set; }

		protected abstract byte Category { get; set; }

		protected abstract ushort Pitch { get; set; }

		protected abstract ushort PenWidth { get; set; }

		protected abstract ushort LayerIndex { get; set; }

		protected abstract ushort GroupIndex { get; set; }

		protected abstract ushort Status { get; set; }

		protected abstract decimal X1 { get; set; }

		protected abstract decimal Y1 { get; set; }

		protected abstract decimal X2 { get; set; }

		protected abstract decimal Y2 { get; set; }

		protected abstract decimal Length { get; set; }

		internal void Load(LineSegment source)
		{
			Group = source.Id;
			Category = source.Flags;
			Pitch = source.LineWidth;
			PenWidth = source.ColorIndex;
			LayerIndex = source.StyleIndex;
			GroupIndex = source.FontIndex;
			Status = source.Priority;
			X1 = StoreBase.ToDecimal(source.StartX);
			Y1 = StoreBase.ToDecimal(source.StartY);
			X2 = StoreBase.ToDecimal(source.EndX);
			Y2 = StoreBase.ToDecimal(source.EndY);
			Length = StoreBase.ToDecimal(source.Length());
		}
	}
}
