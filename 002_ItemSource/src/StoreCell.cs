namespace StoreModel
{
	/// <summary>
	/// A layer: name, state and protect flag.
	/// </summary>
	internal abstract class StoreCell
	{
		protected abstract string Title { get; set; }

		protected abstract uint Weight { get; set; }

		protected abstract uint Flags { get; set; }

		internal void Load(NameEntry source)
		{
			Title = source.Name;
			Weight = source.Offset;
			Flags = source.Length;
		}
	}
}
