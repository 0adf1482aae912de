/// <summary>
/// Holds one item's placement, size, label, hint and enabled flag. The values come either from
/// explicit arguments with no owner, or from a FilterableTreeNode. The fields are public and can
/// change after construction.
/// </summary>
internal sealed class ItemLayout
{
    public ItemLayout(int left, int top, int width, int height, string label, string hint)
    {
        this.Owner = null;
        this.Left = left;
        this.Top = top;
        this.Width = width;
        this.Height = height;
        this.Label = label;
        this.Hint = hint;
        this.Enabled = false;
    }

    /// <summary>
    /// Left and Top are copied from the owner's Width and Height, and the label comes from its
    /// GetName(), so the owner must be non-null.
    /// </summary>
    public ItemLayout(FilterableTreeNode owner, int width, int height, string hint, bool enabled)
    {
        this.Owner = owner;
        this.Left = owner.Width;
        this.Top = owner.Height;
        this.Width = width;
        this.Height = height;
        this.Label = owner.GetName();
        this.Hint = hint;
        this.Enabled = enabled;
    }

    /// <summary>
    /// Size is also taken from the owner, so Left equals Width and Top equals Height, and the item
    /// starts disabled.
    /// </summary>
    public ItemLayout(FilterableTreeNode owner, string hint)
    {
        this.Owner = owner;
        this.Left = owner.Width;
        this.Top = owner.Height;
        this.Width = owner.Width;
        this.Height = owner.Height;
        this.Label = owner.GetName();
        this.Hint = hint;
        this.Enabled = false;
    }

    public FilterableTreeNode Owner;

    public int Left;

    public int Top;

    public int Width;

    public int Height;

    public string Label;

    public string Hint;

    public bool Enabled;
}
