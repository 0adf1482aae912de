using System;
using System.Collections.Generic;

internal sealed class BudgetSummary : HeaderBase
{
	internal SheetContext Context;

	public decimal Budget;

    public decimal Spent;

    public decimal Committed;

	public decimal Forecast;

	public decimal Variance;

	public uint Count;

	internal BudgetSummary(SheetContext context)
	{
		this.Context = context;
	}
}

internal sealed class ProjectMetrics : HeaderBase
{
	internal RowSource Source;

	public decimal Revenue;

	public decimal Cost;

	public decimal Margin;

	public decimal Tax;

	public uint Units;
	public decimal Discount;
	public decimal Freight;
	public decimal Surcharge;
	public decimal Total;

	public string Code;
	public string Label;
	public double[] Samples;
	public BinaryRecord Attachment;

	internal ProjectMetrics(RowSource source)
	{
		this.Source = source;
	}
}

internal sealed class ForecastSummary : HeaderBase
{
	internal ValueOverrideRecord Record;

	public decimal Low;

	public decimal Mid;

	public decimal High;

	public decimal Floor;

	public decimal Ceiling;

	public decimal Step;

	public decimal Reserve;

	public uint Rounds;

	public decimal Cap;

	internal ForecastSummary(ValueOverrideRecord record)
	{
		this.Record = record;
	}
}

internal sealed class ReportEntry : HeaderBase
{
	internal GroupSource Group;

	public int Level;

	public bool IsVisible;

	public DateTime Timestamp;

	public string Title;

	public List<HeaderBase> Children;

	internal ReportEntry(GroupSource group)
	{
		this.Group = group;
		this.Children = new List<HeaderBase>();
	}
}
