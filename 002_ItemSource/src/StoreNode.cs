namespace StoreModel
{
	/// <summary>
	/// A text style: character width, height, spacing and pen.
	/// </summary>
	internal abstract class StoreNode
	{
		protected abstract decimal Minimum { get; set; }

		protected abstract decimal Maximum { get; set; }

		protected abstract decimal Increment { get; set; }

		protected abstract uint Precision { get; set; }

		internal void Load(SpatialSample source)
		{
			Minimum = StoreBase.ToDecimal(source.X);
			Maximum = StoreBase.ToDecimal(source.Y);
			Increment = StoreBase.ToDecimal(source.Z);
			Precision = source.Kind;
		}
	}
}
