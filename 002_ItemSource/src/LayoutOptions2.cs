/// <summary>
/// Each option is a plain backing field behind a sealed override. Setters accept any value without
/// range checks, so zero counts and any scale pass through unchanged.
/// </summary>
internal sealed class LayoutOptions2 : StoreModel.StoreRecord
{
    private string caption;

    private uint primaryCount;

    private uint secondaryCount;

    private decimal scale;

    private uint spacing;

    /// <summary>
    /// The public view of the group: name, state (0 hides it), write layer and scale.
    /// </summary>
    public string Name { get { return this.caption; } }

    public uint Visible { get { return this.primaryCount; } }

    public uint ActiveLayer { get { return this.secondaryCount; } }

    public decimal Height { get { return this.scale; } }

    protected sealed override string Caption
    {
        get
        {
            return this.caption;
        }
        set
        {
            this.caption = value;
        }
    }

    protected sealed override uint PrimaryCount
    {
        get
        {
            return this.primaryCount;
        }
        set
        {
            this.primaryCount = value;
        }
    }

    protected sealed override uint SecondaryCount
    {
        get
        {
            return this.secondaryCount;
        }
        set
        {
            this.secondaryCount = value;
        }
    }

    protected sealed override decimal Scale
    {
        get
        {
            return this.scale;
        }
        set
        {
            this.scale = value;
        }
    }

    protected sealed override uint Spacing
    {
        get
        {
            return this.spacing;
        }
        set
        {
            this.spacing = value;
        }
    }
}
