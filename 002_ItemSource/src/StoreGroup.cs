using System;

namespace StoreModel
{
	/// <summary>
	/// A block definition: the common header, block number, referenced flag, time, name and the
	/// elements it holds.
	/// </summary>
	internal abstract class StoreGroup : StoreElement
	{
		protected abstract uint Group { get; set; }

		protected abstract byte Category { get; set; }

		protected abstract ushort Pitch { get; set; }

		protected abstract ushort PenWidth { get; set; }

		protected abstract ushort LayerIndex { get; set; }

		protected abstract ushort GroupIndex { get; set; }

		protected abstract ushort Status { get; set; }

		protected abstract uint Number { get; set; }

		protected abstract bool Referenced { get; set; }

		protected abstract DateTime Time { get; set; }

		protected abstract string Name { get; set; }

		protected internal abstract void AddChild(StoreElement element);

		internal void Load(NamedRecord source)
		{
			Group = source.Id;
			Category = source.Flags;
			Pitch = source.LineWidth;
			PenWidth = source.ColorIndex;
			LayerIndex = source.StyleIndex;
			GroupIndex = source.FontIndex;
			Status = source.Priority;
			Number = source.Version;
			Referenced = source.IsEnabled;
			Time = source.Timestamp;
			Name = source.Title;
		}
	}
}
