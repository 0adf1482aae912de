namespace StoreModel
{
	/// <summary>
	/// A layer group: name, state, write layer, scale and protect flag.
	/// </summary>
	internal abstract class StoreRecord
	{
		protected abstract string Caption { get; set; }

		protected abstract uint PrimaryCount { get; set; }

		protected abstract uint SecondaryCount { get; set; }

		protected abstract decimal Scale { get; set; }

		protected abstract uint Spacing { get; set; }

		internal void Load(ColumnRecord source)
		{
			Caption = source.Label;
			PrimaryCount = source.Start;
			SecondaryCount = source.End;
			Scale = StoreBase.ToDecimal(source.Weight);
			Spacing = source.Flags;
		}
	}
}
