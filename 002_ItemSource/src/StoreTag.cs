namespace StoreModel
{
	/// <summary>
	/// A block reference: the common header, insertion point, x and y scale, angle (radians) and
	/// the number of the block it places.
	/// </summary>
	internal abstract class StoreTag : StoreElement
	{
		protected abstract uint Group { get; set; }

		protected abstract byte Category { get; set; }

		protected abstract ushort Pitch { get; set; }

		protected abstract ushort PenWidth { get; set; }

		protected abstract ushort LayerIndex { get; set; }

		protected abstract ushort GroupIndex { get; set; }

		protected abstract ushort Status { get; set; }

		protected abstract decimal X { get; set; }

		protected abstract decimal Y { get; set; }

		protected abstract decimal BlockWidth { get; set; }

		protected abstract decimal BlockHeight { get; set; }

		protected abstract decimal Angle { get; set; }

		protected abstract uint BlockNumber { get; set; }

		internal void Load(BoundsRecord source)
		{
			Group = source.Id;
			Category = source.Flags;
			Pitch = source.LineWidth;
			PenWidth = source.ColorIndex;
			LayerIndex = source.StyleIndex;
			GroupIndex = source.FontIndex;
			Status = source.Priority;
			X = StoreBase.ToDecimal(source.FirstValue);
			Y = StoreBase.ToDecimal(source.SecondValue);
			BlockWidth = StoreBase.ToDecimal(source.ThirdValue);
			BlockHeight = StoreBase.ToDecimal(source.FourthValue);
			Angle = StoreBase.ToDecimal(source.FifthValue);
			BlockNumber = source.Flags3;
		}
	}
}
