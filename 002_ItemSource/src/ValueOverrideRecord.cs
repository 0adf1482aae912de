internal sealed class ValueOverrideRecord : StoreModel.StoreOverride
{
	internal ForecastSummary summary;

	/// <summary>
	/// The summary is given this record and holds every value; each override below only reads and
	/// writes it, so the record keeps no copy of its own.
	/// </summary>
	public ValueOverrideRecord()
	{
		summary = new ForecastSummary(this);
	}
	protected override uint FirstCount
	{
		get
		{
			return summary.Id;
		}

		set{summary.Id=value;}
	}
	protected override byte Flag
	{
		get
		{
			return summary.Kind;
		}

		set{summary.Kind=value;}
	}
	/// <summary>
	/// LevelA to LevelD map to Left, Top, Right and Bottom in that order.
	/// </summary>
	protected override ushort LevelA
	{
		get
		{
			return summary.Left;
		}

		set{summary.Left=value;}
	}
	protected override ushort LevelB
	{
		get
		{
			return summary.Top;
		}

		set{summary.Top=value;}
	}
	protected override ushort LevelC
	{
		get
		{
			return summary.Right;
		}

		set{summary.Right=value;}
	}
	protected override ushort LevelD
	{
		get
		{
			return summary.Bottom;
		}

		set{summary.Bottom=value;}
	}
	protected override ushort LevelE
	{
		get
		{
			return summary.Depth;
		}

		set{summary.Depth=value;}
	}
	protected override decimal RateA
	{
		get
		{
			return summary.Low;
		}

		set{summary.Low=value;}
	}
	protected override decimal RateB
	{
		get
		{
			return summary.Mid;
		}

		set{summary.Mid=value;}
	}
	protected override decimal RateC
	{
		get
		{
			return summary.High;
		}

		set{summary.High=value;}
	}
	protected override decimal RateD
	{
		get
		{
			return summary.Floor;
		}

		set{summary.Floor=value;}
	}
	protected override decimal RateE
	{
		get
		{
			return summary.Ceiling;
		}

		set{summary.Ceiling=value;}
	}
	protected override decimal RateF
	{
		get
		{
			return summary.Step;
		}

		set{summary.Step=value;}
	}
	protected override decimal RateG
	{
		get
		{
			return summary.Reserve;
		}

		set{summary.Reserve=value;}
	}
	protected override uint SecondCount
	{
		get
		{
			return summary.Rounds;
		}

		set{summary.Rounds=value;}
	}
	/// <summary>
	/// RateH maps to Cap, which is set apart from the other rates and follows Rounds.
	/// </summary>
	protected override decimal RateH
	{
		get
		{
			return summary.Cap;
		}

		set{summary.Cap=value;}
	}

	internal override HeaderBase GetHeader()
	{
		return summary;
	}
}
