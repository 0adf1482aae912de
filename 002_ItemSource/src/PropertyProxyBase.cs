namespace StoreModel
{
	/// <summary>
	/// A solid element: the common header, four corners and the colour.
	/// </summary>
	internal abstract class PropertyProxyBase : StoreElement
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

		protected abstract decimal X3 { get; set; }

		protected abstract decimal Y3 { get; set; }

		protected abstract decimal X4 { get; set; }

		protected abstract decimal Y4 { get; set; }

		protected abstract uint Color { get; set; }

		internal void Load(SerializedBounds source)
		{
			Group = source.Id;
			Category = source.Flags;
			Pitch = source.LineWidth;
			PenWidth = source.ColorIndex;
			LayerIndex = source.StyleIndex;
			GroupIndex = source.FontIndex;
			Status = source.Priority;
			X1 = StoreBase.ToDecimal(source.OffsetX);
			Y1 = StoreBase.ToDecimal(source.OffsetY);
			X2 = StoreBase.ToDecimal(source.ScaleX);
			Y2 = StoreBase.ToDecimal(source.ScaleY);
			X3 = StoreBase.ToDecimal(source.Rotation);
			Y3 = StoreBase.ToDecimal(source.Opacity);
			X4 = StoreBase.ToDecimal(source.Tilt);
			Y4 = StoreBase.ToDecimal(source.Depth);
			Color = source.Flags2;
		}
	}
}
