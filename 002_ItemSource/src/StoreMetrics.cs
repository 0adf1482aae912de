namespace StoreModel
{
	/// <summary>
	/// A line type: pattern, segment count, pitch and the other pattern values.
	/// </summary>
	internal abstract class StoreMetrics
	{
		protected abstract uint Margin { get; set; }

		protected abstract uint Padding { get; set; }

		protected abstract uint Spacing { get; set; }

		protected abstract uint Indent { get; set; }

		protected abstract uint Epsilon { get; set; }

		protected abstract uint Tolerance { get; set; }

		internal void Load(IndexBlock source)
		{
			Margin = source.FirstRow;
			Padding = source.LastRow;
			Spacing = source.FirstColumn;
			Indent = source.LastColumn;
			Epsilon = source.StartIndex;
			Tolerance = source.EndIndex;
		}
	}
}
