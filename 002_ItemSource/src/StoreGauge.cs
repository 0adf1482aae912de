namespace StoreModel
{
	/// <summary>
	/// A print pen: colour, width and dot radius.
	/// </summary>
	internal abstract class StoreGauge
	{
		protected abstract uint Offset { get; set; }

		protected abstract uint Range { get; set; }

		protected abstract decimal Value { get; set; }

		internal void Load(TimedSample source)
		{
			Offset = source.Index;
			Range = source.Count;
			Value = StoreBase.ToDecimal(source.Duration);
		}
	}
}
