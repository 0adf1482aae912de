namespace StoreModel
{
	/// <summary>
	/// A point element: the common header, position, the temporary-point flag, and code, angle
	/// and scale of a marked point.
	/// </summary>
	internal abstract class IEntry : StoreElement
	{
		protected abstract uint Id { get; set; }

		protected abstract byte Tag { get; set; }

		protected abstract ushort Scale { get; set; }

		protected abstract ushort Height { get; set; }

		protected abstract ushort HorizontalEnd { get; set; }

		protected abstract ushort VerticalEnd { get; set; }

		protected abstract ushort Depth { get; set; }

		protected abstract decimal Price { get; set; }

		protected abstract decimal Cost { get; set; }

		protected abstract uint Days { get; set; }

		protected abstract uint Hours { get; set; }

		protected abstract decimal Rate { get; set; }

		protected abstract decimal Balance { get; set; }

		internal void Load(SerializedBounds2 source)
		{
			Id = source.Id;
			Tag = source.Flags;
			Scale = source.LineWidth;
			Height = source.ColorIndex;
			HorizontalEnd = source.StyleIndex;
			VerticalEnd = source.FontIndex;
			Depth = source.Priority;
			Price = StoreBase.ToDecimal(source.Left);
			Cost = StoreBase.ToDecimal(source.Top);
			Days = source.Style;
			Hours = source.ExtendedStyle;
			Rate = StoreBase.ToDecimal(source.Width);
			Balance = StoreBase.ToDecimal(source.Height);
		}
	}
}
