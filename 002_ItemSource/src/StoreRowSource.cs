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

		/// <summary>
		/// Reads an image element from a text element whose text is the image mark, the image's
		/// file name and its values, comma-separated ("^@BMa.bmp,100,75": file a.bmp, values 100
		/// and 75). An image embedded in the drawing (one of files, by file name) becomes the
		/// attachment.
		/// </summary>
		internal void Load(ExtendedRecord source, System.Collections.Generic.List<NamedBlob> files)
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
			Width = StoreBase.ToDecimal(source.Z);
			Height = StoreBase.ToDecimal(source.Width);
			Color = source.Count;
			Angle = StoreBase.ToDecimal(source.Top);
			Spacing = StoreBase.ToDecimal(source.Bottom);
			FontSize = StoreBase.ToDecimal(source.Left);
			Offset = StoreBase.ToDecimal(source.Right);
			Text = source.Label;
			string[] parts = source.Caption.Substring(StoreBase.ImageMark.Length).Split(',');
			Caption = parts[0];
			double[] values = new double[parts.Length - 1];
			for (int i = 0; i < values.Length; i++)
			{
				double.TryParse(parts[i + 1], out values[i]);
			}
			Values = values;
			Attachment = null;
			foreach (NamedBlob file in files)
			{
				if (string.Compare(System.IO.Path.GetFileName(Caption), file.Name, true) == 0)
				{
					Attachment = new BinaryRecord(file.Name, file.Data);
					break;
				}
			}
		}
	}
}
