namespace StoreModel
{
	/// <summary>
	/// A text element: the common header, start and end points, text style code, character width,
	/// height and spacing, angle, font name and text.
	/// </summary>
	internal abstract class IPayload : StoreElement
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

		protected abstract decimal EndX { get; set; }

		protected abstract decimal EndY { get; set; }

		protected abstract uint Style { get; set; }

		protected abstract decimal Width { get; set; }

		protected abstract decimal Height { get; set; }

		protected abstract decimal Spacing { get; set; }

		protected abstract decimal Angle { get; set; }

		protected abstract string FontName { get; set; }

		protected abstract string Text { get; set; }

		internal void Load(ExtendedRecord source)
		{
			Group = source.Id;
			Category = source.Flags;
			Pitch = source.LineWidth;
			PenWidth = source.ColorIndex;
			LayerIndex = source.StyleIndex;
			GroupIndex = source.FontIndex;
			Status = source.Priority;
			X = StoreBase.ToDecimal(source.X);
			Y = StoreBase.ToDecimal(source.Y);
			EndX = StoreBase.ToDecimal(source.Z);
			EndY = StoreBase.ToDecimal(source.Width);
			Style = source.Count;
			Width = StoreBase.ToDecimal(source.Top);
			Height = StoreBase.ToDecimal(source.Bottom);
			Spacing = StoreBase.ToDecimal(source.Left);
			Angle = StoreBase.ToDecimal(source.Right);
			FontName = source.Label;
			Text = source.Caption;
		}
	}
}
