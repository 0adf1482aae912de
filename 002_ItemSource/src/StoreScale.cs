namespace StoreModel
{
	/// <summary>
	/// A zoom jump: position, magnification and state.
	/// </summary>
	internal abstract class StoreScale
	{
		protected abstract decimal Horizontal { get; set; }

		protected abstract decimal Vertical { get; set; }

		protected abstract decimal Factor { get; set; }

		protected abstract uint Divisions { get; set; }

		internal void Load(Transform source)
		{
			Horizontal = StoreBase.ToDecimal(source.OffsetX);
			Vertical = StoreBase.ToDecimal(source.OffsetY);
			Factor = StoreBase.ToDecimal(source.Scale);
			Divisions = source.Mode;
		}
	}
}
