namespace StoreModel
{
	/// <summary>
	/// A screen pen: colour (0x00BBGGRR) and width.
	/// </summary>
	internal abstract class StoreCounters
	{
		protected abstract uint FirstCounter { get; set; }

		protected abstract uint SecondCounter { get; set; }

		internal void Load(SizePair source)
		{
			FirstCounter = source.Width;
			SecondCounter = source.Height;
		}
	}
}
