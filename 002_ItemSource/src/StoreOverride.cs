namespace StoreModel
{
	/// <summary>
	/// An arc or ellipse element: the common header, centre, radius, start and sweep angles,
	/// rotation, flatness, the full-circle flag and the length.
	/// </summary>
	internal abstract class StoreOverride : StoreElement
	{
		protected abstract uint FirstCount { get; set; }

		protected abstract byte Flag { get; set; }

		protected abstract ushort LevelA { get; set; }

		protected abstract ushort LevelB { get; set; }

		protected abstract ushort LevelC { get; set; }

		protected abstract ushort LevelD { get; set; }

		protected abstract ushort LevelE { get; set; }

		protected abstract decimal RateA { get; set; }

		protected abstract decimal RateB { get; set; }

		protected abstract decimal RateC { get; set; }

		protected abstract decimal RateD { get; set; }

		protected abstract decimal RateE { get; set; }

		protected abstract decimal RateF { get; set; }

		protected abstract decimal RateG { get; set; }

		protected abstract uint SecondCount { get; set; }

		protected abstract decimal RateH { get; set; }

		internal void Load(EllipseArcElement source)
		{
			FirstCount = source.Id;
			Flag = source.Flags;
			LevelA = source.LineWidth;
			LevelB = source.ColorIndex;
			LevelC = source.StyleIndex;
			LevelD = source.FontIndex;
			LevelE = source.Priority;
			RateA = StoreBase.ToDecimal(source.CenterX);
			RateB = StoreBase.ToDecimal(source.CenterY);
			RateC = StoreBase.ToDecimal(source.RadiusX);
			RateD = StoreBase.ToDecimal(source.StartAngle);
			RateE = StoreBase.ToDecimal(source.SweepAngle);
			RateF = StoreBase.ToDecimal(source.Rotation);
			RateG = StoreBase.ToDecimal(source.RadiusY);
			SecondCount = source.Style;
			RateH = StoreBase.ToDecimal(source.ComputeArcLength());
		}
	}
}
