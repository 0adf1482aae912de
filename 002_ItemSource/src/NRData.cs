using StoreModel;

/// <summary>
/// Exposes a ContractRecord through RecordBase. Every property reads and writes a field of
/// Contract, and the link properties convert between records and the wrappers that hold them.
/// </summary>
internal sealed class RecordWrapper : StoreWrapper
{
    #region フィールド
    internal ContractRecord Contract;
    #endregion

    #region コンストラクタ
    public RecordWrapper()
    {
        // The record is created here and given this wrapper, so the properties below can use
        // Contract without a null check.
        Contract = new ContractRecord(this);
    }
    #endregion

    #region プロパティ
    protected override uint Id { get { return Contract.Id; } set { Contract.Id = value; } }

    protected override byte Flags { get { return Contract.Kind; } set { Contract.Kind = value; } }

    protected override ushort Width { get { return Contract.Left; } set { Contract.Left = value; } }

    protected override ushort Height { get { return Contract.Top; } set { Contract.Top = value; } }

    protected override ushort HorizontalEnd { get { return Contract.Right; } set { Contract.Right = value; } }

    protected override ushort VerticalEnd { get { return Contract.Bottom; } set { Contract.Bottom = value; } }

    protected override ushort Depth { get { return Contract.Depth; } set { Contract.Depth = value; } }

    protected override IItem Parent
    {
        get
        {
            // An unlinked rate reads back as null rather than throwing.
            return (Contract.PrimaryRate == null) ? null : Contract.PrimaryRate.Item;
        }

        set
        {
            // Only a NodeLink is accepted. Any other item, or null, leaves PrimaryRate unchanged,
            // so this setter can never clear the link.
            NodeLink link = value as NodeLink;
            if (link != null)
            {
                Contract.PrimaryRate = link.Record;
            }
        }
    }

    protected override IPayload Owner
    {
        get
        {
            return (Contract.Summary == null) ? null : Contract.Summary.Payload;
        }

        set
        {
            // The same rule holds for the summary. A value that is not a PayloadLink, or null, is
            // ignored, and Summary keeps its previous record.
            PayloadLink link = value as PayloadLink;
            if (link != null)
            {
                Contract.Summary = link.Record;
            }
        }
    }

    protected override ushort Status { get { return Contract.Flags; } set { Contract.Flags = value; } }

    protected override IItem Left
    {
        get
        {
            return (Contract.SecondaryRate == null) ? null : Contract.SecondaryRate.Item;
        }

        set
        {
            NodeLink link = value as NodeLink;
            if (link != null)
            {
                Contract.SecondaryRate = link.Record;
            }
        }
    }

    protected override IItem Right
    {
        get
        {
            return (Contract.TertiaryRate == null) ? null : Contract.TertiaryRate.Item;
        }

        set
        {
            NodeLink link = value as NodeLink;
            if (link != null)
            {
                Contract.TertiaryRate = link.Record;
            }
        }
    }

    protected override IEntry First
    {
        get
        {
            return (Contract.StartPeriod == null) ? null : Contract.StartPeriod.Entry;
        }

        set
        {
            // Only entries wrapped by PricedRecordWrapper can be linked. Other entries and null
            // leave StartPeriod as it was, and the other period setters below follow the same
            // rule.
            PricedRecordWrapper wrapper = value as PricedRecordWrapper;
            if (wrapper != null)
            {
                Contract.StartPeriod = wrapper.Period;
            }
        }
    }

    protected override IEntry Last
    {
        get
        {
            return (Contract.EndPeriod == null) ? null : Contract.EndPeriod.Entry;
        }

        set
        {
            PricedRecordWrapper wrapper = value as PricedRecordWrapper;
            if (wrapper != null)
            {
                Contract.EndPeriod = wrapper.Period;
            }
        }
    }

    protected override IEntry Previous
    {
        get
        {
            return (Contract.NextPeriod == null) ? null : Contract.NextPeriod.Entry;
        }

        set
        {
            PricedRecordWrapper wrapper = value as PricedRecordWrapper;
            if (wrapper != null)
            {
                Contract.NextPeriod = wrapper.Period;
            }
        }
    }

    protected override IEntry Next
    {
        get
        {
            return (Contract.LastPeriod == null) ? null : Contract.LastPeriod.Entry;
        }

        set
        {
            PricedRecordWrapper wrapper = value as PricedRecordWrapper;
            if (wrapper != null)
            {
                Contract.LastPeriod = wrapper.Period;
            }
        }
    }

    internal override HeaderBase GetHeader()
    {
        return Contract;
    }
    #endregion
}

/// <summary>
/// Exposes a PeriodRecord as an IEntry. Each property passes straight through to Period, with no
/// conversion or range check on the way in or out.
/// </summary>
internal sealed class PricedRecordWrapper : IEntry
{
    #region フィールド
    internal PeriodRecord Period;
    #endregion

    #region コンストラクタ
    public PricedRecordWrapper()
    {
        // Period is created here for the same reason as Contract, so every accessor can use it
        // directly.
        Period = new PeriodRecord(this);
    }
    #endregion

    #region プロパティ
    protected override uint Id { get { return Period.Id; } set { Period.Id = value; } }

    protected override byte Tag { get { return Period.Kind; } set { Period.Kind = value; } }

    protected override ushort Scale { get { return Period.Left; } set { Period.Left = value; } }

    protected override ushort Height { get { return Period.Top; } set { Period.Top = value; } }

    protected override ushort HorizontalEnd { get { return Period.Right; } set { Period.Right = value; } }

    protected override ushort VerticalEnd { get { return Period.Bottom; } set { Period.Bottom = value; } }

    protected override ushort Depth { get { return Period.Depth; } set { Period.Depth = value; } }

    protected override decimal Price { get { return Period.Start; } set { Period.Start = value; } }

    protected override decimal Cost { get { return Period.End; } set { Period.End = value; } }

    protected override uint Days { get { return Period.Days; } set { Period.Days = value; } }

    protected override uint Hours { get { return Period.Hours; } set { Period.Hours = value; } }

    protected override decimal Rate { get { return Period.Rate; } set { Period.Rate = value; } }

    protected override decimal Balance { get { return Period.Balance; } set { Period.Balance = value; } }

    internal override HeaderBase GetHeader()
    {
        return Period;
    }
    #endregion
}
