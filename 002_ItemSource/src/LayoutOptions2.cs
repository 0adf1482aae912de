/// <summary>
/// Each option is a plain backing field behind a sealed override. Setters accept any value without
/// range checks, so zero counts and any scale pass through unchanged.
/// </summary>
internal sealed class LayoutOptions2 : LayoutSettings.OptionsBase
{
    private string caption;

    private uint primaryCount;

    private uint secondaryCount;

    private decimal scale;

    private uint spacing;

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
