namespace StoreModel
{
	/// <summary>
	/// A dimension element: the common header, the dimension line, its text, the shown flag, the
	/// two extension lines and the four points.
	/// </summary>
	internal abstract class StoreWrapper : StoreElement
	{
		protected abstract uint Id { get; set; }

		protected abstract byte Flags { get; set; }

		protected abstract ushort Width { get; set; }

		protected abstract ushort Height { get; set; }

		protected abstract ushort HorizontalEnd { get; set; }

		protected abstract ushort VerticalEnd { get; set; }

		protected abstract ushort Depth { get; set; }

		protected abstract IItem Parent { get; set; }

		protected abstract IPayload Owner { get; set; }

		protected abstract ushort Status { get; set; }

		protected abstract IItem Left { get; set; }

		protected abstract IItem Right { get; set; }

		protected abstract IEntry First { get; set; }

		protected abstract IEntry Last { get; set; }

		protected abstract IEntry Previous { get; set; }

		protected abstract IEntry Next { get; set; }

		/// <summary>
		/// The parts are made by the store's factories, so they are the store's own kinds.
		/// </summary>
		internal void Load(LayoutState source, StoreBase store)
		{
			Id = source.Id;
			Flags = source.Flags;
			Width = source.LineWidth;
			Height = source.ColorIndex;
			HorizontalEnd = source.StyleIndex;
			VerticalEnd = source.FontIndex;
			Depth = source.Priority;
			Parent = (IItem)store.CreateElement(source.Header);
			Owner = (IPayload)store.CreateElement(source.Footer);
			Status = (ushort)(source.IsVisible ? 1 : 0);
			Left = (IItem)store.CreateElement(source.Left);
			Right = (IItem)store.CreateElement(source.Right);
			First = (IEntry)store.CreateElement(source.Top);
			Last = (IEntry)store.CreateElement(source.Bottom);
			Previous = (IEntry)store.CreateElement(source.Center);
			Next = (IEntry)store.CreateElement(source.Tail);
		}
	}
}
