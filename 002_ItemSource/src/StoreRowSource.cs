namespace StoreModel
{
	/// <summary>
	/// An image element: the common header, position, size, colour, angle, spacing, font size,
	/// offset, caption and image path, the image values and the embedded image data.
	/// </summary>
	internal abstract class StoreRowSource : StoreElement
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

		protected abstract decimal Width { get; set; }

		protected abstract decimal Height { get; set; }

		protected abstract uint Color { get; set; }

		protected abstract decimal Angle { get; set; }

		protected abstract decimal Spacing { get; set; }

		protected abstract decimal FontSize { get; set; }

		protected abstract decimal Offset { get; set; }

		protected abstract string Text { get; set; }

		protected abstract string Caption { get; set; }

		protected abstract double[] Values { get; set; }

		protected abstract BinaryRecord Attachment { get; set; }
	}
}
